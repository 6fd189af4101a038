/*
 * Lists up to five emergency contacts and tracks which one the user has checked. Contacts come
 * from SharedData's cache or, when it is empty, from the contact service, whose result then fills
 * the cache; loading starts unawaited in the constructor and runs again in Initialize when
 * navigation data is given. Tapping a row toggles that contact, recomputes CanSelect and
 * SelectedContact from the whole list and broadcasts "ContactSelected". Each load also broadcasts
 * that message with an empty contact. Adding and editing navigate to UserContactViewModel, editing
 * with a copy.
 */
using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Services.Contact;
using Alteza.Mobile.Cross.ViewModels;
using Alteza.Mobile.Cross.ViewModels.Base;
using Alteza.Mobile.Model.Contact;
using Alteza.Mobile.Model.User;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Controls.ViewModels
{
    public class UserContactListViewModel : ViewModelBase
    {
        #region Properties

        /// <summary>
        /// After a load this is the same list instance as SharedData.EmergencyContacts, so toggling
        /// IsChecked here also changes the cached entries.
        /// </summary>
        private List<UserContactModel> userContactsSource;
        public List<UserContactModel> UserContactsSource
        {
            get { return userContactsSource; }
            set
            {
                SetPropertyValue(ref userContactsSource, value);
            }
        }

        /// <summary>
        /// True while at least one contact in the list is checked.
        /// </summary>
        private bool canSelect;
        public bool CanSelect
        {
            get { return canSelect; }
            set
            {
                SetPropertyValue(ref canSelect, value);
            }
        }

        /// <summary>
        /// The first checked contact in list order, or null when none is checked.
        /// </summary>
        private UserContactModel selectedContact;
        public UserContactModel SelectedContact
        {
            get { return selectedContact; }
            set
            {
                SetPropertyValue(ref selectedContact, value);
            }
        }

        private bool enableSelection;
        public bool EnableSelection
        {
            get { return enableSelection; }
            set
            {
                SetPropertyValue(ref enableSelection, value);
            }
        }
        #endregion

        #region Variables

        private readonly IUserContactService userContactService;
        #endregion

        #region Constructor
        public UserContactListViewModel(IUserContactService userContactService)
        {
            this.userContactService = userContactService;
            // GetContacts awaits the service when the cache is empty, so the contacts may not be
            // loaded before the constructor returns.
            LoadContactsCmd().ConfigureAwait(false);
        }
        #endregion

        #region Patterns
        /// <summary>
        /// Reloads only when navigation data is given; re-checking the selected contact then
        /// requires its Id to be present in the loaded list, since First finds no default.
        /// </summary>
        public override async Task Initialize(object navigationData)
        {
            if (navigationData != null)
            {
                await LoadContactsCmd();

            }

            if (SelectedContact != null)
            {
                UserContactsSource.First(p => p.Id == SelectedContact.Id).IsChecked = true;
            }

        }
        #endregion

        #region Command
        public ICommand AddNewCommand
        {
            get { return new RelayCommandAsync(AddNewCmd); }
        }

        public ICommand LoadContactsCommand
        {
            get { return new RelayCommandAsync(LoadContactsCmd); }
        }

        public ICommand SelectItemCommand
        {
            get { return new Command<ItemTappedEventArgs>(SelectItemCmd); }
        }

        void SelectItemCmd(ItemTappedEventArgs e)
        {
            // Taps on items that are not a UserContactModel are ignored.
            var contact = e.Item as UserContactModel;
            if (contact != null)
            {
                CheckedContactCmd(contact);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Command that navigate to the page UserContactViewModel
        /// </summary>
        private async Task AddNewCmd()
        {
            AnalyticsSendEvent(Trace.Add, "UserContactView");

            await NavigationService.NavigateTo<UserContactViewModel>();
        }

        private async Task LoadContactsCmd()
        {

            try
            {

                await GetContacts();

            }
            catch (Exception ex)
            {
                SendException(ex, ExceptionCode.ERROR_GET_CONTACTS, true);
            }
            finally
            {
                // IsBusy is cleared even when loading fails.
                IsBusy = false;
            }
        }

        public ICommand CheckedContactCommand
        {
            get { return new RelayCommand<UserContactModel>(CheckedContactCmd); }
        }

        private void CheckedContactCmd(UserContactModel contact)
        {
            try
            {
                // Toggle, then recompute from the whole list: with contacts A then B and A
                // checked, tapping B leaves both checked, CanSelect true and SelectedContact still
                // A.
                contact.IsChecked = !contact.IsChecked;
                CanSelect = UserContactsSource.Any(p => p.IsChecked);
                SelectedContact = CanSelect ? UserContactsSource.First(p => p.IsChecked) : null;

                // The message carries the tapped contact whether it was just checked or unchecked.
                MessagingCenter.Send(this, "ContactSelected", contact);
            }
            catch (Exception ex)
            {
                SendException(ex, ExceptionCode.DEFAULT, true);
            }
        }

        /// <summary>
        /// command that navigates to the UserContactViewModel page and passes the user's contact for editing.
        /// </summary>
        /// <param name="contact"></param>
        public ICommand EditContactCommand
        {
            get { return new RelayCommandAsync<UserContactModel>(EditContactCmd); }
        }

        private async Task EditContactCmd(UserContactModel contact)
        {
            AnalyticsSendEvent(Trace.Add, "EditContactView");

            var userContactModel = new UserContactModel()
            {
                Email = contact.Email,
                Id = contact.Id,
                IsChecked = contact.IsChecked,
                Name = contact.Name,
                Phone = contact.Phone,
                Type = contact.Type
            };

            await NavigationService.NavigateTo<UserContactViewModel>(userContactModel);
        }

        /// <summary>
        /// Checks in the shared data if there are already emergency contacts if it loads and if they are null executes the UserContactService service. GetEmergencyContactsAsync(User);
        /// </summary>
        private async Task GetContacts()
        {
            // Uses the cache when it has entries. Otherwise it awaits the service and keeps the
            // first five, so eight stored contacts give five.
            UserContactsSource = SharedData.EmergencyContacts == null || SharedData.EmergencyContacts.Count <= 0 ? (await userContactService.GetEmergencyContactsAsync(User)).Take(5).ToList() : SharedData.EmergencyContacts;

            // The cache is written when it is null or empty (as sign-out leaves it), so later
            // loads keep the contacts checked here.
            if (SharedData.EmergencyContacts == null || SharedData.EmergencyContacts.Count <= 0)
            {
                SharedData.EmergencyContacts = UserContactsSource;
            }

            // Sends an empty UserContactModel, not a chosen contact, so ContactSelected
            // subscribers are notified after every load.
            MessagingCenter.Send(this, "ContactSelected", new UserContactModel());
        }


        /// <summary>
        /// Filter the contact list checked.
        /// </summary>
        public List<UserContactModel> FilterContacts()
        {
            // Null entries are excluded, because the default for bool is false.
            return UserContactsSource.FindAll(contact => contact != null ? contact.IsChecked : default);

        }

        /// <summary>
        /// check the select contact second time when navigate again to the page
        /// </summary>
        /// <param name="contact"></param>
        private async void SelectContact(UserContactModel contact)
        {
            try
            {
                IsBusy = true;

                await GetContacts();

                foreach (var item in UserContactsSource)
                {
                    if (contact.Phone == item.Phone)
                    {
                        item.IsChecked = true;
                        CanSelect = true;
                        SelectedContact = item;
                    }
                }
            }
            catch (Exception ex)
            {
                SendException(ex, ExceptionCode.ERROR_GET_CONTACTS, true);
            }
            finally
            {
                IsBusy = false;
                HideProgressDialog();
            }
        }
        #endregion
    }
}
