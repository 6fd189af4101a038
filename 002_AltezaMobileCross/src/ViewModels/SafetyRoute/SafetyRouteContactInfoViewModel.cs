using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Services.Contact;
using Alteza.Mobile.Cross.ViewModels.Base;
using Alteza.Mobile.Model.Contact;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Alteza.Mobile.Cross.ViewModels.SafetyRoute
{
    /// <summary>
    /// Class SafetyRouteContactInfoViewModel.
    /// Implements the <see cref="Alteza.Mobile.Cross.Core.ViewModels.Base.ViewModelBase" />
    /// </summary>
    /// <seealso cref="Alteza.Mobile.Cross.Core.ViewModels.Base.ViewModelBase" />
    public class SafetyRouteContactInfoViewModel : ViewModelBase
    {
        #region Attributes

        private readonly IContactService contactService;
        private string contactNumber;

        #endregion Attributes

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SafetyRouteContactInfoViewModel"/> class.
        /// </summary>
        /// <param name="contactService">The contact service.</param>
        public SafetyRouteContactInfoViewModel(IContactService contactService)
        {
            this.contactService = contactService;
            // The task is not awaited, and Initialize calls LoadContact again, so the contact may
            // be requested twice and finish in either order.
            LoadContact();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the contact number.
        /// </summary>
        /// <value>The contact number.</value>
        public string ContactNumber
        {
            get { return contactNumber; }
            set { SetPropertyValue(ref contactNumber, value, "ContactNumber"); }
        }

        #endregion Properties

        #region Commands

        /// <summary>
        /// Gets the go to back short configuration.
        /// </summary>
        /// <value>The go to back short configuration.</value>
        public ICommand GoToBackShortConfiguration => new RelayCommandAsync(GoToBackShortConfigurationCmd);

        #endregion Commands

        #region Private Methods

        private async Task GoToBackShortConfigurationCmd()
        {
            await NavigationService.GoBackModal();
        }

        private async Task LoadContact()
        {
            try
            {
                ContactModel contact = await contactService.GetContactAsync(User.CountryId);
                // Only the entry named "strNationalline" is used; if none exists, detail is null
                // and the next line throws, which is caught below.
                ContactInformationModel detail = contact?.ContactDetail.ContactInformationModels?.FirstOrDefault(s => s.Name == "strNationalline");
                ContactNumber = detail.Value;
            }
            catch (Exception ex)
            {
                // Failures are reported without the true flag the other screens pass, so the
                // number simply stays unset.
                SendException(ex, false);
            }
        }

        #endregion Private Methods

        #region Base Methods

        /// <summary>
        /// Initialize On Navigation
        /// </summary>
        /// <param name="navigationData">navegationData</param>
        /// <returns>Task.</returns>
        public override async Task Initialize(object navigationData)
        {
            await LoadContact();
        }

        #endregion Base Methods
    }
}
