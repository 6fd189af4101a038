using PhoneNumbers;
using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Helpers;
using Alteza.Mobile.Cross.Services.Contact;
using Alteza.Mobile.Cross.Views;
using Alteza.Mobile.Model.Contact;
using Alteza.Mobile.Model.CountryPicker;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.ViewModels
{
    public class UserContactViewModel : ViewModelBase
    {
        #region Fields

        private UserContactModel contact;
        private CountryModel _selectedCountry;

        private bool isEnableUserContactConfig;

        private readonly IUserContactService contactService;
        #endregion

        #region Propperties
        public UserContactModel Contact
        {
            get { return contact; }
            set { SetPropertyValue(ref contact, value); }
        }

        public CountryModel SelectedCountry
        {
            get { return _selectedCountry; }
            set { SetPropertyValue(ref _selectedCountry, value); }
        }

        public bool IsEnableUserContactConfig
        {
            get { return isEnableUserContactConfig; }
            set { SetPropertyValue(ref isEnableUserContactConfig, value); }
        }
        #endregion

        public UserContactViewModel(IUserContactService contactService)
        {
            this.contactService = contactService;
            Title = "About";
            SelectedCountry = CountryHelper.GetCountryModelByName("Colombia");
        }

        public override Task Initialize(object navigationData)
        {
            if (NetworkService.IsNetworkAvailable)
            {
                var contactData = navigationData as UserContactModel;
                if (contactData != null)
                {
                    Contact = contactData;
                    // Phones without a "+" prefix and a space are taken as local numbers and get
                    // code 57.
                    if (contactData.Phone.Contains("+") && contactData.Phone.Trim().Contains(" "))
                    {
                        // The stored phone has the form "+<code> <number>"; int.TryParse accepts
                        // the leading "+", so "+57 3001234567" gives 57. A parse failure leaves
                        // countryCode at 0.
                        int.TryParse(Contact.Phone.Substring(0, Contact.Phone.IndexOf(" ")), out int countryCode);
                        // Keep only the local part after the first space, so saving can prepend
                        // the code again without doubling it; "+57 3001234567" becomes
                        // "3001234567".
                        Contact.Phone = Contact.Phone.Substring(Contact.Phone.IndexOf(" "), Contact.Phone.Length - Contact.Phone.IndexOf(" ")).Trim();
                        SelectedCountry = CountryHelper.GetCountryModelByCode(countryCode);
                    }
                    else
                        SelectedCountry = CountryHelper.GetCountryModelByCode(57);
                }
                else
                    Contact = new UserContactModel() { Id = 0 };
            }
            else
                ToastService.ShortAlert(TranslateService.Get("strOffline"));
            return Task.CompletedTask;
        }

        #region Commands
        public ICommand GoBackCommand => new RelayCommandAsync(GoBackCmd);
        public ICommand SaveContactCommand => new RelayCommandAsync(SaveContactCmd);
        public ICommand TextChangedCommand => new RelayCommand(ValidateUserContact);

        public ICommand ShowPopupCommand => new RelayCommandAsync(ExecuteShowPopupCommand);

        public ICommand CountrySelectedCommand => new Command<CountryModel>(ExecuteCountrySelectedCommand);
        #endregion

        #region Methods

        async Task GoBackCmd()
        {
            await NavigationService.CurrentPage.PopAsync();
        }

        Task ExecuteShowPopupCommand()
        {
            // The popup reports its choice back through CountrySelectedCommand rather than a
            // return value.
            var popup = new ChooseCountryPopup(SelectedCountry);
            popup.CountrySelectedCommand = CountrySelectedCommand;
            return Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(popup, true);
        }

       
        private void ExecuteCountrySelectedCommand(CountryModel country)
        {
            SelectedCountry = country;
        }

        async Task SaveContactCmd()
        {
            string localPhone = null;
            try
            {
                // Nothing happens unless ValidateUserContact has found both name and phone filled.
                if (IsEnableUserContactConfig)
                {
                    await ShowProgressDialog();

                    // This rewrites Contact.Phone in place before the service call; if saving
                    // fails the local number is put back, so a second save prefixes it only once.
                    localPhone = Contact.Phone;
                    Contact.Phone = "+" + SelectedCountry.CountryCode + " " + Contact.Phone.Trim();
                    
                    var isComplete = false;
                    // Id 0 marks a new contact, as set in Initialize when no contact was passed
                    // in.
                    if (Contact.Id == 0)
                        isComplete = await contactService.CreateContactsAsync(Contact, User);
                    else
                        isComplete = await contactService.UpdateContactsAsync(Contact, User);
                    

                    // A false result is turned into an exception so it reaches the same error
                    // reporting as service failures.
                    if (!isComplete)
                        throw new Exception("Error creating/updating contact");


                    // Other screens are told of the change before this page is popped.
                    MessagingCenter.Send(this, "ContactSelected", Contact);
                    await NavigationService.CurrentPage.PopAsync();
                }
            }
            catch (Exception ex)
            {
                if (localPhone != null)
                    Contact.Phone = localPhone;
                SendException(ex, ExceptionCode.ERROR_CREATE_CONTACT, true);
            }
            finally
            {
                // Runs even when the save was skipped, so hiding must tolerate a dialog that was
                // never shown.
                HideProgressDialog();
            }
        }
        public void ValidateUserContact()
        {
            // Contact is null when Initialize ran offline, so it counts as incomplete then.
            IsEnableUserContactConfig = !string.IsNullOrEmpty(Contact?.Phone) &&
                !string.IsNullOrEmpty(Contact?.Name);
        }
        #endregion
    }
}
