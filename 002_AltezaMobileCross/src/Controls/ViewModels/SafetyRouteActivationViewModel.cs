/*
 * Drives the safety-route activation control for one vehicle or, in general mode, for none. At
 * construction it reads the shared access record, and when the user has the service it starts two
 * unawaited onboarding lookups that set the badge colour and decide whether the activation tooltip
 * shows. Activation navigates to the short configuration page with the access record and, for a
 * vehicle, a configuration seeded from its event. Deactivation and the no-signal case each push a
 * popup and then hand their context to the popup's view model. A "SafetyRouteDeactive" message
 * from the in-use view model clears the vehicle's active flag.
 */
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Services;
using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.ViewModels.Base;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.ViewModels.SafetyRoute;
using Alteza.Mobile.Cross.Views;
using Alteza.Mobile.Cross.Views.SafetyRoute;
using Alteza.Mobile.Model.Base;
using Alteza.Mobile.Model.SafetyRoute;
using Alteza.Mobile.Model.Vehicle;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Rg.Plugins.Popup.Interfaces.Animations;
using Alteza.Mobile.Cross.Services.SafetyRoute;
using Alteza.Mobile.Cross.Core.ViewModels.Base.Interfaces;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Model.User;

namespace Alteza.Mobile.Cross.Controls.ViewModels
{
    public class SafetyRouteActivationViewModel : ViewModelBase
    {
        #region Properties
        /// <summary>
        /// When true, activation attaches no vehicle configuration and the analytics event name
        /// gains "General".
        /// </summary>
        private bool generalMode;
        public bool GeneralMode
        {
            get { return generalMode; }
            set
            {
                SetPropertyValue(ref generalMode, value);
            }
        }

        /// <summary>
        /// Its Event supplies the service code, address and coordinates for activation, the route
        /// in use for deactivation and the code shown in the no-signal message.
        /// </summary>
        private VehicleDetailModel vehicleSource;
        public VehicleDetailModel VehicleSource
        {
            get { return vehicleSource; }
            set
            {

                SetPropertyValue(ref vehicleSource, value);
            }
        }

        private ObservableCollection<EventModel> vehiclesSource;
        public ObservableCollection<EventModel> VehiclesSource
        {
            get { return vehiclesSource; }
            set
            {

                SetPropertyValue(ref vehiclesSource, value);
            }
        }

        private bool userHasService;
        public bool UserHasService
        {
            get { return userHasService; }
            set
            {
                SetPropertyValue(ref userHasService, value);
            }
        }

        /// <summary>
        /// Transparent once the SAFETYROUTE onboarding is recorded for the user, blue otherwise; it
        /// stays at its default when the user lacks the service.
        /// </summary>
        private Color badgeColor;
        public Color BadgeColor
        {
            get { return badgeColor; }
            set
            {
                SetPropertyValue(ref badgeColor, value);
            }
        }

        /// <summary>
        /// True only when the SRACTIVEHELP onboarding has not been recorded and the user has the
        /// service.
        /// </summary>
        private bool showOnboarding;
        public bool ShowOnboarding
        {
            get { return showOnboarding; }
            set
            {
                SetPropertyValue(ref showOnboarding, value);
            }
        }
        #endregion

        #region Variables
            /// <summary>
            /// Read from SharedData in ValidateUserAccess and passed unchanged as the AccessModel
            /// of every activation configuration.
            /// </summary>
            private SafetyRouteAccessModel access;
            private readonly ISafetyRouteService safetyRouteService;
        #endregion

        public SafetyRouteActivationViewModel(ISafetyRouteService safetyRouteService)
        {
            this.safetyRouteService = safetyRouteService;
            // The handler runs only for messages whose sender is a SafetyRouteInUseViewModel
            // carrying a SafetyRouteModel; the route argument itself is not used.
            MessagingCenter.Subscribe(this, "SafetyRouteDeactive", delegate (SafetyRouteInUseViewModel sender, SafetyRouteModel arg) {
                 OnRouteDeactivated();
            });

            // Runs after the service is assigned, because the onboarding lookups it starts call
            // that service.
            ValidateUserAccess();
        }

        #region Command
        /// <summary>
        /// Each get builds a new RelayCommandAsync, so every binding holds its own instance.
        /// </summary>
        public ICommand ActivateSafetyRouteCommand
        {
            get { return new RelayCommandAsync(ActivateSafetyRouteCmd); }
        }

        public ICommand DisableActivationCommand
        {
            get { return new RelayCommandAsync(DisabledActivationCmd); }
        }

        public ICommand UnAvailableActivationCommand
        {
            get { return new RelayCommandAsync(UnAvailableActivationCmd); }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Command that executes the navigation to the page SafetyRouteShortConfigurationView and pass mediant navigatedata the configuration of the safety route
        /// </summary>
        async Task ActivateSafetyRouteCmd()
        {
            // Offline, nothing navigates; the user only sees the translated offline toast.
            if (NetworkService.IsNetworkAvailable)
            {
                try
                {
                    var safetyRouteConfigurationModel = new SafetyRouteConfigurationModel()
                    {
                        AccessModel = access
                    };

                    // Vehicle mode: the route starts at the vehicle event's address and
                    // coordinates, is keyed by its service code, and carries the event itself.
                    if (!GeneralMode)
                    {
                        safetyRouteConfigurationModel.Configuration = new SafetyRouteModel()
                        {
                            PhysicalId = VehicleSource.Event.ServiceCode,
                            OriginAddress = VehicleSource.Event.FullAddress,
                            OriginLatitud = VehicleSource.Event.Latitude,
                            OriginLongitud = VehicleSource.Event.Longitude
                        };

                        safetyRouteConfigurationModel.Configuration.Event = VehicleSource.Event;
                    }

                    // The event name is StartActivation or StartGeneralActivation, tagged with the
                    // configuration's PhysicalId under SERVICECODE.
                    AnalyticsSendEvent(Trace.Engage, $"Start{(GeneralMode ? "General" : "")}Activation", new Dictionary<string, string>() { {"SERVICECODE",safetyRouteConfigurationModel.Configuration.PhysicalId } });

                    //navigate to the page SafetyRouteShortConfigurationViewModel and pass mediant navigatedata the configuration of the safety route
                    await NavigationService.NavigateTo<SafetyRouteShortConfigurationViewModel>(safetyRouteConfigurationModel);
                }
                catch (Exception ex)
                {
                  // Any failure while building the configuration or navigating is reported under
                  // the safety-route navigation error code.
                  SendException(ex, ExceptionCode.ERROR_SAFETYROUTE_NAVIGATION, true);                  
                }
            }
            else
            {
                ToastService.ShortAlert(TranslateService.Get("strOffline"));
            }
        }

        async Task DisabledActivationCmd()
        {
            if (NetworkService.IsNetworkAvailable)
            {
                try
                {
                    AnalyticsSendEvent(Trace.Engage, "StartDeactivation");

                    // The route in use comes from the vehicle's event and gets that event attached
                    // before it becomes the popup's navigation data.
                    var routeInUseContext = VehicleSource.Event.SafetyRoute;

                    // Records the SAFETYROUTE onboarding, the same key GetBadge reads when
                    // choosing a transparent badge.
                    safetyRouteService.SaveSafetyRouteOnboarding(User, "SAFETYROUTE");

                    routeInUseContext.Event = VehicleSource.Event;
                    var popup = new SafetyRouteInUseView
                    {
                        Animation = new ScaleAnimation
                        {
                            PositionIn = MoveAnimationOptions.Right,
                            PositionOut = MoveAnimationOptions.Left
                        }
                    };

                    // Initialize runs only after the push, and only when the popup's
                    // BindingContext implements IViewModelBase; otherwise the popup shows without
                    // its route data.
                    await PopupNavigation.Instance.PushAsync(popup, true);

                    var popupPage = popup.BindingContext as IViewModelBase;

                    if (popupPage != null)
                    {
                        await popupPage.Initialize(routeInUseContext);
                    }
                }
                catch (Exception ex)
                {
                    SendException(ex, ExceptionCode.ERROR_SAFETYROUTE_NAVIGATION, true);                    
                }
            }
            else
            {
                ToastService.ShortAlert(TranslateService.Get("strOffline"));
            }
        }

        async Task UnAvailableActivationCmd()
        {
            // Unlike the other two commands there is no network check, so this popup also opens
            // offline.
            try
            {
                AnalyticsSendEvent(Trace.Engage, "TryActivationWithNoSignal");

                // The %servicecode% token in the translated message is replaced with the vehicle
                // event's service code.
                var popupMessageContext = new MessageModel()
                {
                    MessageTitle = TranslateService.Get("strSafetyRouteUnavailableTitle"),
                    MessageDescr = TranslateService.Get("strSafetyRouteUnavailableMsg").Replace("%servicecode%", VehicleSource.Event.ServiceCode),
                    ConfirmButtonText = TranslateService.Get("strDialogRolesConfirm"),

                };
                var popup = new PopupMessageView
                {
                    Animation = new ScaleAnimation
                    {
                        PositionIn = MoveAnimationOptions.Right,
                        PositionOut = MoveAnimationOptions.Left
                    }
                };

                await PopupNavigation.Instance.PushAsync(popup, true);

                var popupPage = popup.BindingContext as IViewModelBase;

                if (popupPage != null)
                {
                    await popupPage.Initialize(popupMessageContext);
                }
            }
            catch (Exception ex)
            {
                SendException(ex, ExceptionCode.ERROR_SAFETYROUTE_NAVIGATION, true);                
            }
        }

        /// <summary>
        /// Checks if the user has the service and the access to activate the service
         /// </summary>
        private void ValidateUserAccess()
        {
            // UserHasService copies the access record's UserAccess flag and gates both lookups
            // below, so a user without the service keeps the default badge colour and no tooltip.
            access=SharedData.SafetyRouteAccess;
            UserHasService = access.UserAccess;
                    

            if (UserHasService)
            {
                // Not awaited: BadgeColor is set once the onboarding lookup finishes, which may be
                // after the constructor returns.
                LoadBadge().ConfigureAwait(false);
                GetOnBoarding().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Sets BadgeColor from the onboarding lookup.
        /// </summary>
        private async Task LoadBadge()
        {
            BadgeColor = await GetBadge();
        }

        async Task<Color> GetBadge()
        {
            // Both onboarding lookups query the same service with different keys: SAFETYROUTE
            // here, SRACTIVEHELP for the tooltip.
            if (await safetyRouteService.GetSafetyRouteOnboarding(User, "SAFETYROUTE"))
            {
                return Color.Transparent;
            }
            else
            {
                return Color.FromHex("#4080F8");//Blue Color
            }
        }

        /// <summary>
        /// Session check for SafetyRoute and OnBoarding display
        /// </summary>
        async Task GetOnBoarding()
        {
            var existOnboarding = await safetyRouteService.GetSafetyRouteOnboarding(User, "SRACTIVEHELP");

            ShowOnboarding = false;

            if (existOnboarding)
            {
                ShowOnboarding = false;
            }
            else
            {
                if (UserHasService)
                {
                    ShowOnboarding = true;

                    // The tooltip analytics event is sent only on the path that turns
                    // ShowOnboarding on.
                    AnalyticsSendEvent(Trace.Engage, "ShowActivationTooltip");
                }
            }
        }

        /// <summary>
        /// Marks the safety route of the vehicle as inactive
        /// </summary>
        void OnRouteDeactivated()
        {
            // A missing vehicle is replaced through the VehicleSource setter with an empty model,
            // so the flag can still be set.
            if (VehicleSource == null)
            {
                VehicleSource = new VehicleDetailModel();
            }
            VehicleSource.IsActiveSafetyRoute = false;
        }

        void OnRouteActivated()
        {
            if (VehicleSource == null)
            {
                VehicleSource = new VehicleDetailModel();
            }

            VehicleSource.IsActiveSafetyRoute = true;
        }
        #endregion
    }
}
