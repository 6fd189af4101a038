/*
 * Finds the emergency contact to show for one service code and offers commands to add or edit
 * contacts. GetContact must run after ServiceCode is set: it asks the safety-route service for the
 * last routes with that code and takes the first contact of the first route, or, when there are
 * none, the user's first stored contact. Add and edit both navigate to UserContactViewModel; edit
 * passes a copy of the tapped contact.
 */
using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Core.ViewModels.Base.Interfaces;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Services.Contact;
using Alteza.Mobile.Cross.Services.SafetyRoute;
using Alteza.Mobile.Cross.ViewModels;
using Alteza.Mobile.Cross.Views.SafetyRoute;
using Alteza.Mobile.Model.Contact;
using Alteza.Mobile.Model.SafetyRoute;
using Alteza.Mobile.Model.User;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Controls.ViewModels
{
    public class SafetyRouteContactViewModel : ViewModelBase
    {
        #region Properties

        /// <summary>
        /// Selects which safety routes GetContact looks up, so it has to be set before that call.
        /// </summary>
        private string serviceCode;
        public string ServiceCode
        {
            get { return serviceCode; }
            set
            {
                SetPropertyValue(ref serviceCode, value);
            }
        }

        /// <summary>
        /// Filled only on GetContact's fallback path; the route-history path leaves it as it was.
        /// </summary>
        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                SetPropertyValue(ref name, value);
            }
        }

        /// <summary>
        /// Set by GetContact to whether any contact was found.
        /// </summary>
        private bool userHasContact;
        public bool UserHasContact
        {
            get { return userHasContact; }
            set
            {

                SetPropertyValue(ref userHasContact, value);
            }
        }

        private UserContactModel userContact;
        public UserContactModel UserContact
        {
            get { return userContact; }
            set
            {

                SetPropertyValue(ref userContact, value);
            }
        }
        #endregion

        readonly ISafetyRouteService _safetyRouteService;
        readonly IUserContactService _userContactService;

        #region Constructor
        public SafetyRouteContactViewModel(
            ISafetyRouteService safetyRouteService,
            IUserContactService userContactService)
        {
            _safetyRouteService = safetyRouteService;
            _userContactService = userContactService;

        }
        #endregion

        #region Commands
        public ICommand AddNewCommand
        {
            get { return new RelayCommandAsync(AddNewCmd); }
        }

        public ICommand EditContactCommand
        {
            get { return new RelayCommandAsync<UserContactModel>(EditContactCmd); }
        }

        public ICommand DeleteContactCommand
        {
            get { return new RelayCommandAsync<UserContactModel>(DeleteContactCmd); }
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

        /// <summary>
        /// command that navigates to the page UserContactViewModel and pass with the userContactModel for editing
        /// </summary>
        /// <param name="contact">UserContactModel in request</param>
        private async Task EditContactCmd(UserContactModel contact)
        {
            AnalyticsSendEvent(Trace.Add, "EditContactView");

            // A field-by-field copy is passed, so the edit page works on a separate object from
            // the one bound in the list.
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

        private async Task DeleteContactCmd(UserContactModel contact)
        {
            AnalyticsSendEvent(Trace.Click, "DeleteContactSafetyRoute");
        }

        /// <summary>
        /// Allows get the emergency contact by service code
        /// Validate List contacts used in the safety route by service code
        /// </summary>
        public async Task GetContact()
        {
            // An empty result means no earlier route for this code; then the user's first contact
            // is used, or null when the user has none.
            var safetyRoute = await _safetyRouteService.GetLastSafetyRoutes(User, ServiceCode);

            if (!safetyRoute.Any())
            {
                var contacts = await _userContactService.GetContactsAsync(User);
                UserContact = contacts.FirstOrDefault();
                Name = UserContact?.Name;
            }
            else
            {
                // With earlier routes, the first route's first contact is taken, or null when that
                // route lists none.
                UserContact = safetyRoute.FirstOrDefault().Contacts.FirstOrDefault();
            }

            // Derived last, so it reflects whichever of the two paths ran.
            UserHasContact = UserContact != null;
        }
        #endregion
    }
}
