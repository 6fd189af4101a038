using Rg.Plugins.Popup.Services;
using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Core.ViewModels.Base.Interfaces;
using Alteza.Mobile.Cross.ViewModels.Base;
using Alteza.Mobile.Model.Base;
using Alteza.Mobile.Model.SafetyRoute;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Alteza.Mobile.Cross.ViewModels.SafetyRoute
{
    /// <summary>
    /// Class SafetyRouteConfigResultViewModel.
    /// Implements the <see cref="Alteza.Mobile.Cross.Core.ViewModels.Base.ViewModelBase" />
    /// </summary>
    /// <seealso cref="Alteza.Mobile.Cross.Core.ViewModels.Base.ViewModelBase" />
    public class SafetyRouteConfigResultViewModel : ViewModelBase
    {
        #region Attributes

        private SafetyRouteModel configuration;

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

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SafetyRouteConfigResultViewModel"/> class.
        /// </summary>
        public SafetyRouteConfigResultViewModel()
        {
        }

        #endregion Constructors

        #region Commands

        /// <summary>
        /// Gets the go to back safety route command.
        /// </summary>
        /// <value>The go to back safety route command.</value>
        public ICommand GoToBackSafetyRouteCommand => new RelayCommandAsync(GoToBackSafetyRouteCmd);

        #endregion Commands

        #region Private Methods

        /// <summary>
        /// Closes the top popup; this screen is expected to be shown through PopupNavigation.
        /// </summary>
        private async Task GoToBackSafetyRouteCmd()
        {
            await PopupNavigation.Instance.PopAsync();
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Finishes the safety mode configuration.
        /// </summary>
        /// <returns>Task.</returns>
        public async Task FinishSafetyModeConfiguration()
        {
            // Pops the page beneath the popup stack rather than the popup itself.
            await NavigationService.CurrentPage.PopAsync();
        }

        #endregion Public Methods

        #region Base Methods

        /// <summary>
        /// override this to provide initialization implementation
        /// </summary>
        /// <param name="navigationData">Initial Data on Navigation</param>
        /// <returns>Task.</returns>
        public override async Task Initialize(object navigationData)
        {
            await ShowProgressDialog();

            if (navigationData != null)
            {
                if (navigationData is SafetyRouteModel route)
                {
                    Configuration = route;
                }
            }

            HideProgressDialog();
        }

        #endregion Base Methods
    }
}
