using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Model.SafetyRoute;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Alteza.Mobile.Cross.ViewModels.SafetyRoute
{
    /// <summary>
    /// Popup shown when no route links the origin and the chosen destination.
    /// </summary>
    public class SafetyRouteNoRoutesViewModel : ViewModelBase
    {
        #region Atributos

        SafetyRouteModel configuration;

        #endregion

        #region Propiedades

        public SafetyRouteModel Configuration
        {
            get { return configuration; }
            set { SetPropertyValue(ref configuration, value); }
        }
        #endregion

        #region Metodos

        public override Task Initialize(Object navigationData)
        {
            if (navigationData != null)
            {
                SafetyRouteModel context = navigationData as SafetyRouteModel;

                if (context != null)
                {
                    Configuration = context;
                }
            }

            return Task.CompletedTask;
        }
        #endregion

        #region Commands
        public ICommand ChangeLocationCommand => new RelayCommandAsync(ChangeLocationCmd);

        #endregion

        #region Commands

        /// <summary>
        /// Closes only the popup, leaving the user on the search screen to choose another place.
        /// </summary>
        private async Task ChangeLocationCmd()
        {
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
        }

        #endregion
    }
}
