using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Controls.ViewModels;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Core.ViewModels.Base.Interfaces;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Services.SafetyRoute;
using Alteza.Mobile.Cross.ViewModels.Base;
using Alteza.Mobile.Model.Contact;
using Alteza.Mobile.Model.SafetyRoute;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.ViewModels.SafetyRoute
{
    /// <summary>
    /// Class SafetyRouteContactsViewModel.
    /// Implements the <see cref="Alteza.Mobile.Cross.Core.ViewModels.Base.ViewModelBase" />
    /// </summary>
    /// <seealso cref="Alteza.Mobile.Cross.Core.ViewModels.Base.ViewModelBase" />
    public class SafetyRouteContactsViewModel : ViewModelBase
    {
        #region Attributes

        private readonly ISafetyRouteService safetyRouteService;
        private SafetyRouteModel configuration;
        private bool contactSelected;
        private UserContactModel selectedContact;
        private bool showTip;

        #endregion Attributes

        #region Properties

        /// <summary>
        /// Gets or sets the configuration.
        /// </summary>
        /// <value>The configuration.</value>
        public SafetyRouteModel Configuration
        {
            get { return configuration; }
            set { SetPropertyValue(ref configuration, value, "Configuration"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [contact selected].
        /// </summary>
        /// <value><c>true</c> if [contact selected]; otherwise, <c>false</c>.</value>
        public bool ContactSelected
        {
            get { return contactSelected; }
            set { SetPropertyValue(ref contactSelected, value, "ContactSelected"); }
        }

        /// <summary>
        /// Gets or sets the selected contact.
        /// </summary>
        /// <value>The selected contact.</value>
        public UserContactModel SelectedContact
        {
            get { return selectedContact; }
            set { SetPropertyValue(ref selectedContact, value, "SelectedContact"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show tip].
        /// </summary>
        /// <value><c>true</c> if [show tip]; otherwise, <c>false</c>.</value>
        public bool ShowTip
        {
            get { return showTip; }
            set { SetPropertyValue(ref showTip, value, "ShowTip"); }
        }

        /// <summary>
        /// Gets or sets the user contact list context.
        /// </summary>
        /// <value>The user contact list context.</value>
        public UserContactListViewModel UserContactListContext { get; set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SafetyRouteContactsViewModel"/> class.
        /// </summary>
        /// <param name="safetyRouteService">The safety route service.</param>
        public SafetyRouteContactsViewModel(ISafetyRouteService safetyRouteService)
        {
            this.safetyRouteService = safetyRouteService;

            UserContactListContext = Startup.Resolve<UserContactListViewModel>();
            UserContactListContext.EnableSelection = true;
            // Selection made through the list and through the "ContactSelected" message both
            // update the same two properties.
            UserContactListContext.PropertyChanged += UserContactListContext_PropertyChanged;

            // Runs before any contact is chosen, so the tip starts hidden because ContactSelected
            // is false.
            CheckShowTooltip();

            MessagingCenter.Subscribe<UserContactViewModel, UserContactModel>
                (this, "ContactSelected", (UserContactViewModel sender, UserContactModel arg) =>
                {
                    ContactSelected = true;
                    SelectedContact = arg;

                    CheckShowTooltip();
                });
        }

        #endregion Constructors

        #region Private Methods

        private void UserContactListContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedContact")
            {
                if (sender is UserContactListViewModel viewModel)
                {
                    ContactSelected = viewModel.CanSelect;
                    SelectedContact = viewModel.SelectedContact;
                    CheckShowTooltip();
                }
            }
        }

        private void CheckShowTooltip()
        {
            // Blocks on the async result; the tip shows only while a contact is selected and the
            // note has not been dismissed.
            bool contactnote = safetyRouteService.GetSafetyRouteOnboarding(User, "SAFETYROUTECONTACTSNOTE").Result;
            ShowTip = (!contactnote && ContactSelected);
        }

        #endregion Private Methods

        #region Commands

        /// <summary>
        /// Gets the go to back safety route command.
        /// </summary>
        /// <value>The go to back safety route command.</value>
        public ICommand GoToBackSafetyRouteCommand => new RelayCommandAsync(GoToBackSafetyRouteCmd);

        /// <summary>
        /// Gets the save contact command.
        /// </summary>
        /// <value>The save contact command.</value>
        public ICommand SaveContactCommand => new RelayCommandAsync(SaveContactCmd);

        /// <summary>
        /// Gets the close tip command.
        /// </summary>
        /// <value>The close tip command.</value>
        public ICommand CloseTipCommand => new RelayCommand(CloseTipCmd);

        #endregion Commands

        #region Private Methods

        private async Task GoToBackSafetyRouteCmd()
        {
            await NavigationService.CurrentPage.PopAsync();
        }

        private async Task SaveContactCmd()
        {
            // Both the flag and the backing field are checked, since the list can report a
            // selection change with CanSelect false.
            if (ContactSelected && selectedContact != null)
            {
                // Replaces any earlier contacts, so the route always carries exactly one contact.
                Configuration.Contacts = new System.Collections.Generic.List<UserContactModel>() { SelectedContact };
                AnalyticsSendEvent(Trace.BUSINESS, "SafetyRouteJourneyResume");
                await NavigationService.NavigateTo<SafetyRouteJourneyConfigViewModel>(Configuration);
            }
        }

        private void CloseTipCmd()
        {
            // Persisting the flag keeps the tip hidden on later visits, since CheckShowTooltip
            // reads the same key.
            safetyRouteService.SaveSafetyRouteOnboarding(User, "SAFETYROUTECONTACTSNOTE");
            ShowTip = false;
        }

        #endregion Private Methods

        #region Base Methods

        /// <summary>
        /// Initialize On Navigation
        /// </summary>
        /// <param name="navigationData">navegationData</param>
        public override Task Initialize(object navigationData)
        {
            if (navigationData != null)
            {
                if (navigationData is SafetyRouteModel route)
                {
                    Configuration = route;
                    // A contact kept from an earlier pass is restored as the selection, so
                    // returning to this screen keeps the choice.
                    if (Configuration.Contacts != null && Configuration.Contacts.Count > 0)
                    {
                        ContactSelected = true;
                        SelectedContact = Configuration.Contacts[0];
                        CheckShowTooltip();
                    }
                }
            }
            return Task.CompletedTask;
        }

        #endregion Base Methods
    }
}
