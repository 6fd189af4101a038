using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Plugin.DeviceInfo;
using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Providers.Phone;
using Alteza.Mobile.Cross.Resources;
using Alteza.Mobile.Cross.Services.Contact;
using Alteza.Mobile.Cross.Services.Security;
using Alteza.Mobile.Cross.Services.Setting;
using Alteza.Mobile.Cross.ViewModels.Interfaces;
using Alteza.Mobile.Model.Contact;
using Alteza.Mobile.Model.Setting;

namespace Alteza.Mobile.Cross.ViewModels
{
    /// <summary>
    /// Settings tab of the home screen; the menu and the contact load once and are retried on
    /// appearing if the menu is still missing.
    /// </summary>
    public class SettingViewModel : ViewModelBase, IHomeContent
    {
        private readonly IContactService contactService;
        private readonly IPhoneExtendService phoneExtendService;
        private readonly ISettingService settingService;

        #region variables

        private ObservableCollection<SettingModel> settings;
        private string userName;
        private string version;
        private string yearVersion;
        private string deviceId;
        #endregion

        public ContactModel Contact { get; set; }

        public ObservableCollection<SettingModel> Settings { get => settings; set => SetPropertyValue(ref settings, value); }

        public string UserName { get => userName; set => SetPropertyValue(ref userName, value); }

        public string Version { get => version; set => SetPropertyValue(ref version, value); }

        public string YearVersion { get => yearVersion; set => SetPropertyValue(ref yearVersion, value); }
        public string DeviceId { get => deviceId; set => SetPropertyValue(ref deviceId, value); }

        #region constructor

        public SettingViewModel(ISettingService settingService, IContactService contactService)
        {
            this.settingService = settingService;
            this.contactService = contactService;
            // IPhoneExtendService comes from the container directly rather than from constructor
            // injection.
            this.phoneExtendService = Startup.Resolve<IPhoneExtendService>();
            // Loading starts in the constructor on the main thread without being awaited, so
            // Settings and Contact can still be null when the view first appears.
            InitialRender();
        }
        #endregion

        #region event

        public bool HasPermissionView()
            => Startup.Resolve<ISecurityService>().HasPermissions<SettingViewModel>(this, User.Security, User.CountryId);

        /// <summary>
        /// Version, user and device fields are refreshed every time the view appears, because they
        /// can change between visits.
        /// </summary>
        public async Task OnAppearing()
        {
            //se actualiza siempre que aparece
            Version = PhoneService.GetVersion();
            YearVersion = $"Alteza {DateTime.Now.Year}";
            UserName = User.Security.UserName;
            DeviceId = "ID: " + CrossDeviceInfo.Current.Id;

            // A null menu means the first load failed or has not finished, so both loads are
            // started again.
            if (Settings == null)
                InitialRender();

            await Task.FromResult<object>(null);
        }
        #endregion

        #region commands

        public ICommand GoToNavigateCommand => new RelayCommandAsync<SettingModel>(GoToNavigate);
        #endregion

        #region methods

        /// <summary>
        /// get the menu of services 
        /// </summary>
        /// <returns></returns>
        private async Task GetMenuSetting()
        {
            try
            {
                Settings = await settingService.GetMenuSetting(User.CountryId, User.Security);
            }
            catch (Exception e)
            {
                // Failures are logged without a toast, so a failed background load does not
                // interrupt the user.
                SendException(e, notify: false);
            }
        }

        private async Task GoToNavigate(SettingModel setting)
        {
            AnalyticsSendEvent(Trace.Information, setting.Text);

            // The ids 1-7 come from the server menu; unknown ids do nothing.
            switch (setting.Id)
            {
                case 1:
                    await RedirectToUserPreference();
                    break;

                case 2:
                    await RedirectToNotificationConfiguration();
                    break;

                case 3:
                    await RedirectToContact();
                    break;

                case 4:
                    RedirectToFeedBack();
                    break;

                case 5:
                    await RedirectToCloseSession();
                    break;

                case 6:
                    await RedirectToContract(setting);
                    break;

                case 7:
                    await RedirectToUserContacts(setting);
                    break;
            }
        }

        private void InitialRender()
        {
            // Both loads run in order inside the main-thread callback, so the contact is fetched
            // only after the menu request finishes.
            Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await GetMenuSetting();
                    await LoadContact();
                }
                catch (Exception e)
                {
                    SendException(e);
                }
            });
        }

        private async Task LoadContact()
        {
            try
            {
                Contact = await contactService.GetContactAsync(User.CountryId);
            }
            catch (Exception e)
            {
                SendException(e, notify: false);
            }
        }

        //redireccionar para cerrar sesion
        private async Task RedirectToCloseSession()
        {
            try
            {
                await ShowProgressDialog();
                await NavigationService.NavigateTo<LoginViewModel>(LoginViewModel.ActionType.LogOut);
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

        private async Task RedirectToContact()
        {
            try
            {
                await ShowProgressDialog();
                // lanzamos la vista
                await NavigationService.NavigateTo<ContactDetailViewModel>(Contact);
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

        private async Task RedirectToContract(SettingModel setting)
        {
            try
            {
                await NavigationService.NavigateTo<BrowserViewModel>(setting);
            }
            catch (Exception e)
            {
                SendException(e);
            }
        }

        private async Task RedirectToUserContacts(SettingModel setting)
        {
            try
            {
                await NavigationService.NavigateTo<UserContactSettingViewModel>(setting);
            }
            catch (Exception e)
            {
                SendException(e);
            }
        }

        private void RedirectToFeedBack()
        {
            try
            {
                if (phoneExtendService.CanSend)
                {
                    // Fallback address used when the contact has no entry of type "Email" or has
                    // not loaded.
                    string email = "customerservice@company.example";

                    // Contact may still be null if loading failed, and the null-conditional
                    // operators handle that; a null ContactDetail on a loaded contact would throw.
                    var emailContact = Contact?.ContactDetail.ContactInformationModels?.FirstOrDefault(s => s.Type == "Email");
                    if (emailContact != null)
                        email = emailContact.Value;

                    PhoneService.SendEmail(AppResources.strEmailContact, string.Empty, false, email);
                }
                else
                {
                    DialogService.ShowDialog(TranslateService.Get("strMailError"), "");
                }
            }
            catch (Exception e)
            {
                SendException(e);
            }
        }

        private async Task RedirectToNotificationConfiguration()
        {
            try
            {
                await NavigationService.NavigateTo<NotificationSettingViewModel>(LoadPage.OnAppering);
            }
            catch (Exception e)
            {
                SendException(e);
            }
        }

        /// <summary>
        /// redireccionar a vista de preferencias para el usuario
        /// </summary>
        private async Task RedirectToUserPreference()
        {
            try
            {
                await NavigationService.NavigateTo<PreferenceViewModel>(LoadPage.OnAppering);
            }
            catch (Exception e)
            {
                SendException(e);
            }
        }
        #endregion
    }
}
