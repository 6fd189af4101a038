using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Resources;
using Alteza.Mobile.Cross.Services.Contact;
using Alteza.Mobile.Cross.Services.Start;
using Alteza.Mobile.Cross.ViewModels.Interfaces;
using Alteza.Mobile.Model.Contact;
using Alteza.Mobile.Model.OnBoardingStart;

namespace Alteza.Mobile.Cross.ViewModels
{
    /// <summary>
    /// Onboarding start screen with links to login and to contact by email.
    /// </summary>
    public class StartViewModel : ViewModelBase, IEventPage
    {
        private readonly IContactService contactService;
        private readonly IStartService startService;

        #region variables

        private ContactModel contact;
        private ObservableCollection<OnBoardingModel> onBoardings;
        #endregion

        #region constructor

        public StartViewModel(IStartService startService, IContactService contactService)
        {
            this.startService = startService;
            // Only a field assignment sits in this try, so the catch here never runs.
            try
            {
                this.contactService = contactService;
            }
            catch (Exception e)
            {
                SendException(e);
            }
        }
        #endregion

        #region properties

        public ContactModel Contact { get => contact; set => SetPropertyValue(ref contact, value); }

        #endregion

        #region command

        public ICommand GoToContactCommand => new RelayCommandAsync(GoToContact);
        public ICommand GoToLoginCommand => new RelayCommandAsync(GoToLogin);

        public ObservableCollection<OnBoardingModel> OnBoardings { get => onBoardings; set => SetPropertyValue(ref onBoardings, value); }
        #endregion

        #region methods

        public async Task OnAppering()
        {
            OnBoardings = await startService.GetOnBoarding();
        }

        private async Task GoToContact()
        {
            try
            {
                await ShowProgressDialog();
                //obtengo el contacto para obtener el correo
                Contact = await contactService.GetContactAsync(1);

                //abrir servicio
                PhoneService.SendEmail(AppResources.strEmailContact, "", false,
                    Contact.ContactDetail.ContactInformationModels.FirstOrDefault(x => x.Type.Equals("Email")).Value);
            }
            catch (Exception e)
            {
                SendException(e);
            }
            finally
            {
                HideProgressDialog();
            }
        }

        private async Task GoToLogin()
        {
            try
            {
                await ShowProgressDialog();

                // lanzamos la vista
                await NavigationService.NavigateTo<LoginViewModel>();
            }
            catch (Exception e)
            {
                SendException(e);
            }
            finally
            {
                HideProgressDialog();
            }
        }
        #endregion
    }
}
