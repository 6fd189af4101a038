using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Services;
using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Controls.ViewModels;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Core.ViewModels.Base.Interfaces;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Providers.Snack;
using Alteza.Mobile.Cross.Services.SafetyRoute;
using Alteza.Mobile.Cross.Services.Vehicle;
using Alteza.Mobile.Cross.ViewModels.Base;
using Alteza.Mobile.Cross.Views;
using Alteza.Mobile.Cross.Views.SafetyRoute;
using Alteza.Mobile.Model.Base;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.Notification;
using Alteza.Mobile.Model.SafetyRoute;
using Alteza.Mobile.Model.Vehicle;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.ViewModels.SafetyRoute
{
    /// <summary>
    /// Class SafetyRouteConfigurationViewModel.
    /// Implements the <see cref="Alteza.Mobile.Cross.Core.ViewModels.Base.ViewModelBase" />
    /// </summary>
    /// <seealso cref="Alteza.Mobile.Cross.Core.ViewModels.Base.ViewModelBase" />
    public class SafetyRouteConfigurationViewModel : ViewModelBase
    {
        #region Attributes

        private readonly ISnackBarService snackBarService;
        private readonly ISynchronizedService synchronizedService;
        private readonly ISafetyRouteService safetyRouteService;
        private string safetyRouteVersion;
        private SafetyRouteModel configuration;
        private bool hasVehicle;
        private bool isValid;
        private bool isVisibleDetail;

        #endregion Attributes

        #region Properties

        /// <summary>
        /// Gets or sets the search bar context.
        /// </summary>
        /// <value>The search bar context.</value>
        public SearchBarViewModel SearchBarContext { get; set; }


        /// <summary>
        /// Gets or sets the safety route version.
        /// </summary>
        /// <value>The safety route version.</value>
        public string SafetyRouteVersion
        {
            get { return safetyRouteVersion; }
            set { SetPropertyValue(ref safetyRouteVersion, value, "SafetyRouteVersion"); }
        }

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
        /// Gets or sets a value indicating whether this instance has vehicle.
        /// </summary>
        /// <value><c>true</c> if this instance has vehicle; otherwise, <c>false</c>.</value>
        public bool HasVehicle
        {
            get { return hasVehicle; }
            set { SetPropertyValue(ref hasVehicle, value, "HasVehicle"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        public bool IsValid
        {
            get { return isValid; }
            set { SetPropertyValue(ref isValid, value, "IsValid"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the detail is visible.
        /// </summary>
        /// <value><c>true</c> if the detail is visible; otherwise, <c>false</c>.</value>
        public bool IsVisibleDetail
        {
            get { return isVisibleDetail; }
            set { SetPropertyValue(ref isVisibleDetail, value, "IsVisibleDetail"); }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SafetyRouteConfigurationViewModel"/> class.
        /// </summary>
        /// <param name="synchronizedService">The synchronized service.</param>
        /// <param name="safetyRouteService">The safety route service.</param>
        public SafetyRouteConfigurationViewModel(ISynchronizedService synchronizedService, ISafetyRouteService safetyRouteService)
        {
            this.synchronizedService = synchronizedService;
            this.safetyRouteService = safetyRouteService;

            snackBarService = Startup.Resolve<ISnackBarService>();

            SearchBarContext = Startup.Resolve<SearchBarViewModel>();

            // The subscription is keyed to this instance and is never unsubscribed here, so it
            // lives as long as MessagingCenter holds it.
            MessagingCenter.Subscribe<VehiclesListViewModel, EventModel>
                (this, "VehicleSelected", (VehiclesListViewModel sender, EventModel arg) => { SynchronizedService_OnVehicleSelectedFromList(arg); });
        }

        #endregion Constructors

        #region Commands

        /// <summary>
        /// Gets the go to back safety route command.
        /// </summary>
        /// <value>The go to back safety route command.</value>
        public ICommand GoToBackSafetyRouteCommand => new RelayCommandAsync(GoToBackSafetyRouteCmd);

        /// <summary>
        /// Gets the select vehicle command.
        /// </summary>
        /// <value>The select vehicle command.</value>
        public ICommand SelectVehicleCommand => new RelayCommandAsync(SelectVehicleCmd);

        /// <summary>
        /// Gets the search command.
        /// </summary>
        /// <value>The search command.</value>
        public ICommand SearchCommand => new RelayCommandAsync(SearchCmd);

        #endregion Commands

        #region Private Methods

        private async Task SelectVehicleCmd()
        {
            AnalyticsSendEvent(Trace.BUSINESS, "SelectVehicle");
            await NavigationService.NavigateTo<VehiclesListViewModel>(this);
        }

        private async Task GoToBackSafetyRouteCmd()
        {
            await NavigationService.CurrentPage.PopAsync();
        }

        private async Task SearchCmd()
        {
            if (IsValid)
            {
                AnalyticsSendEvent(Trace.BUSINESS, "SafetyRouteSearchDestination");
                await NavigationService.NavigateTo<SafetyRouteSearchPlaceViewModel>(Configuration);
            }
        }

        #endregion Private Methods

        #region Base Methods

        /// <summary>
        /// override this to provide initialization implementation
        /// </summary>
        /// <param name="navigationData">Initial Data on Navigation</param>
        /// <returns>Task.</returns>
        public override async Task Initialize(object navigationData)
        {
            await ShowProgressDialog();

            try
            {
                if (navigationData != null)
                {
                    // Normal entry passes a configuration wrapper that also carries the product
                    // version for the beta snack bar.
                    if (navigationData is SafetyRouteConfigurationModel route)
                    {
                        SafetyRouteVersion = route.AccessModel.ProductVersion;
                        Configuration = route.Configuration;
                    }
                    else if (navigationData is NotificationModel notification)
                    {
                        // Configuration is usually still null at this point, so the SERVICECODE
                        // value may be null; the null-conditional prevents a crash.
                        AnalyticsSendEvent(Trace.WARNING, "ActivationFromNotification", new Dictionary<string, string>() { { "SERVICECODE", Configuration?.PhysicalId } });
                        string serviceCode = notification.DataOption["id"].ToString();
                        // Only vehicles that are neither OFF nor INACTIVO can start a route from a
                        // notification, and the first match by service code is taken.
                        EventModel vehicle = synchronizedService.Vehicles.FirstOrDefault(p => p.ServiceCode == serviceCode && p.State != VehicleState.OFF && p.State != VehicleState.INACTIVO);

                        if (vehicle == null)
                        {
                            await UnAvailableActivation(serviceCode);
                            // Returning here skips the onboarding flags and the snack bar; the
                            // finally block still hides the progress dialog.
                            return;
                        }
                        LoadConfigFromEvent(vehicle);
                        SafetyRouteVersion = SharedData.SafetyRouteAccess.ProductVersion;
                    }

                    // Both onboarding flags are saved for any non-null navigation data, including
                    // types matched by neither branch.
                    safetyRouteService.SaveSafetyRouteOnboarding(User, "SAFETYROUTE");
                    safetyRouteService.SaveSafetyRouteOnboarding(User, "SRACTIVEHELP");

                    // HasVehicle and IsValid are set only when a vehicle id is known; otherwise
                    // SearchCmd does nothing.
                    if (Configuration != null && Configuration.PhysicalId != string.Empty)
                    {
                        HasVehicle = true;
                        IsValid = true;
                    }
                }

                // A null version passes this test, but ShowSnackBar checks against the empty
                // string, so null still reaches the snack bar call.
                if (SafetyRouteVersion != "") { ShowSnackBar(); }
            }
            catch (Exception ex)
            {
                SendException(ex, ExceptionCode.ERROR_SAFETYROUTE_NAVIGATION, true);
            }
            finally
            {
                HideProgressDialog();
            }
        }

        #endregion Base Methods

        #region private

        private void ShowSnackBar()
        {
            if (SafetyRouteVersion != string.Empty)
            {
                // The leading space is part of the shown text.
                snackBarService.Show(" " + TranslateService.Get("strSafetyRouteBetaVersion"));
            }
        }

        private void SynchronizedService_OnVehicleSelectedFromList(EventModel e)
        {
            LoadConfigFromEvent(e);

            // Selection from the list marks the screen valid but does not set HasVehicle.
            if (e.ServiceCode != string.Empty)
            {
                IsValid = true;
            }
        }

        private void LoadConfigFromEvent(EventModel e)
        {
            // An existing configuration is reused and only its origin and vehicle fields are
            // overwritten, so arrival and contact data survive a vehicle change.
            if (Configuration == null)
            {
                Configuration = new SafetyRouteModel();
            }

            Configuration.PhysicalId = e.ServiceCode;
            Configuration.OriginAddress = e.FullAddress;
            Configuration.OriginLatitud = e.Latitude;
            Configuration.OriginLongitud = e.Longitude;
            Configuration.Event = e;
        }

        private async Task UnAvailableActivation(string serviceCode)
        {
            try
            {
                AnalyticsSendEvent(Trace.WARNING, "TryActivationWithNoSignal");

                MessageModel popupMessageContext = new MessageModel
                {
                    MessageTitle = TranslateService.Get("strSafetyRouteUnavailableTitle"),
                    MessageDescr = TranslateService.Get("strSafetyRouteUnavailableMsg").Replace("%servicecode%", serviceCode),
                    ConfirmButtonText = TranslateService.Get("strDialogRolesConfirm")
                };
                PopupMessageView pr = new PopupMessageView
                {
                    Animation = new ScaleAnimation
                    {
                        PositionIn = MoveAnimationOptions.Right,
                        PositionOut = MoveAnimationOptions.Left
                    }
                };
                await PopupNavigation.Instance.PushAsync(pr);
                // Navigation home happens after the popup is pushed and before its content is
                // initialized, so the popup stays over the home page.
                await NavigationService.GoToBackHome(LoadPage.OnAppering, typeof(VehicleViewModel));
                if (pr.BindingContext is IViewModelBase modalContext)
                {
                    await modalContext.Initialize(popupMessageContext);
                }
            }
            catch (Exception ex)
            {
                SendException(ex, ExceptionCode.ERROR_SAFETYROUTE_NAVIGATION, true);
            }
        }

        #endregion private
    }
}
