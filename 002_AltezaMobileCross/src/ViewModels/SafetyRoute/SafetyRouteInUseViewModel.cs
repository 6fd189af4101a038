using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Services.SafetyRoute;
using Alteza.Mobile.Model.SafetyRoute;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.ViewModels.SafetyRoute
{
    /// <summary>
    /// Popup view model shown while a monitored trip is active; lets the user cancel the popup or
    /// deactivate the trip.
    /// </summary>
    public class SafetyRouteInUseViewModel : ViewModelBase
    {
        #region Atributos

        SafetyRouteModel configuration;
        private readonly ISafetyRouteService safetyRouteService;

        #endregion

        #region Propiedades

        public SafetyRouteModel Configuration
        {
            get { return configuration; }
            set { SetPropertyValue(ref configuration, value); }
        }

        #endregion


        #region Constructor

        /// <summary>
        /// Parameterless form resolves the service from the container, for when the view creates
        /// this view model itself.
        /// </summary>
        public SafetyRouteInUseViewModel()
        {
            this.safetyRouteService = Startup.Resolve<ISafetyRouteService>();
        }

        public SafetyRouteInUseViewModel(ISafetyRouteService safetyRouteService)
        {
            this.safetyRouteService = safetyRouteService;
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Keeps the previous Configuration when navigation data is null or is not a
        /// SafetyRouteModel.
        /// </summary>
        public override Task Initialize(Object navigationData)
        {
            if (navigationData != null)
            {
                var context = navigationData as SafetyRouteModel;
                if (context != null)
                {
                    Configuration = context;
                }
            }

            return Task.CompletedTask;
        }
        #endregion

        #region Commands
        public ICommand GoToBackSafetyRouteCommand => new RelayCommandAsync(GoToBackSafetyRouteCmd);
        public ICommand DesactivateRouteCommand => new RelayCommandAsync(DesactivateRouteCmd);
        #endregion

        #region Commands

        private async Task GoToBackSafetyRouteCmd()
        {
            AnalyticsSendEvent(Enum.Trace.ACTION, "StopDeactivationSafetyRoute");

            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
        }

        /// <summary>
        /// Order matters: log, deactivate on the server, close the popup, then notify listeners, so
        /// subscribers only hear of a deactivation the service already accepted.
        /// </summary>
        private async Task DesactivateRouteCmd()
        {
            // Reads the backing field directly; Initialize must have set it, or building this
            // dictionary throws.
            AnalyticsSendEvent(Enum.Trace.USER_TRACE, "DeactivateSafetyRoute", new Dictionary<string, string>()
            {
                { "SERVICECODE", configuration.PhysicalId },
                { "ROUTEID", configuration.ServiceId.ToString() }
            });

            await safetyRouteService.DeactiveRoute(User, Configuration.PhysicalId);

            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);

            // Subscribers to "SafetyRouteDeactive" receive this view model as sender and the
            // configuration that was just stopped.
            MessagingCenter.Send(this, "SafetyRouteDeactive", Configuration);
        }

        #endregion
    }
}
