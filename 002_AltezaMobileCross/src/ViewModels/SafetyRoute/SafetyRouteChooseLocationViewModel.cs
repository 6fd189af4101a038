using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Services;
using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Core.ViewModels.Base.Interfaces;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Extensions;
using Alteza.Mobile.Cross.Helpers.Map;
using Alteza.Mobile.Cross.Services.TrafficControl;
using Alteza.Mobile.Cross.ViewModels.Base;
using Alteza.Mobile.Cross.Views;
using Alteza.Mobile.Cross.Views.SafetyRoute;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.SafetyRoute;
using Alteza.Mobile.Model.Traffic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.ViewModels.SafetyRoute
{
    /// <summary>
    /// Class SafetyRouteChooseLocationViewModel.
    /// Implements the <see cref="Alteza.Mobile.Cross.Core.ViewModels.Base.ViewModelBase" />
    /// </summary>
    /// <seealso cref="Alteza.Mobile.Cross.Core.ViewModels.Base.ViewModelBase" />
    public class SafetyRouteChooseLocationViewModel : ViewModelBase
    {
        #region Attributes

        private SafetyRouteModel configuration;
        private bool mapImageVisible;
        private ImageSource imageSource;
        private MapViewModel mapView;
        private List<GooglePlacesModel> places;
        private bool showTip;
        private readonly IGooglePlacesService googlePlacesService;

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
        /// Gets or sets a value indicating whether [map image visible].
        /// </summary>
        /// <value><c>true</c> if [map image visible]; otherwise, <c>false</c>.</value>
        public bool MapImageVisible
        {
            get { return mapImageVisible; }
            set { SetPropertyValue(ref mapImageVisible, value, "MapImageVisible"); }
        }

        /// <summary>
        /// Gets or sets the source of the image.
        /// </summary>
        /// <value>The source of the image.</value>
        public ImageSource ImageSource
        {
            get { return imageSource; }
            set { SetPropertyValue(ref imageSource, value, "ImageSource"); }
        }

        /// <summary>
        /// Gets or sets the map.
        /// </summary>
        /// <value>The map.</value>
        public MapViewModel MapView
        {
            get { return mapView; }
            set { SetPropertyValue(ref mapView, value, "MapView"); }
        }

        /// <summary>
        /// Gets or sets the places.
        /// </summary>
        /// <value>The places.</value>
        public List<GooglePlacesModel> Places
        {
            get { return places; }
            set { SetPropertyValue(ref places, value, "Places"); }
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

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SafetyRouteChooseLocationViewModel"/> class.
        /// </summary>
        /// <param name="googlePlacesService">The google places service.</param>
        public SafetyRouteChooseLocationViewModel(IGooglePlacesService googlePlacesService)
        {
            this.googlePlacesService = googlePlacesService;

            // The map view model is resolved here rather than injected, so each instance of this
            // screen gets whatever lifetime the container gives MapViewModel.
            MapView = Startup.Resolve<MapViewModel>();

            // The tip starts visible on every new instance and is hidden only by CloseTipCmd;
            // nothing here persists that choice.
            ShowTip = true;
        }

        #endregion Constructors

        #region Commands

        /// <summary>
        /// Gets the get location name command.
        /// </summary>
        /// <value>The get location name command.</value>
        public ICommand GetLocationNameCommand => new RelayCommandAsync(GetLocationNameCmd);

        /// <summary>
        /// Gets the go to back safety route command.
        /// </summary>
        /// <value>The go to back safety route command.</value>
        public ICommand GoToBackSafetyRouteCommand => new RelayCommandAsync(GoToBackSafetyRouteCmd);

        /// <summary>
        /// Gets the close tip command.
        /// </summary>
        /// <value>The close tip command.</value>
        public ICommand CloseTipCommand => new RelayCommand(CloseTipCmd);

        #endregion Commands

        #region Private Methods

        /// <summary>
        /// Goes to back safety route command.
        /// </summary>
        private async Task GoToBackSafetyRouteCmd()
        {
            await NavigationService.CurrentPage.PopAsync();
        }

        /// <summary>
        /// Closes the tip command.
        /// </summary>
        private void CloseTipCmd()
        {
            ShowTip = false;
        }

        /// <summary>
        /// Gets the get location name command.
        /// </summary>
        private async Task GetLocationNameCmd()
        {
            try
            {
                // The picked place is resolved from the current camera target, so the arrival
                // coordinates below are read from the same camera position.
                GooglePlacesModel place = await MapView.PickUpLocation();

                // An Id of "-1" marks a pick that matched no place; the user sees the no-routes
                // popup and no configuration field is changed.
                if (place.Id == "-1")
                {
                    await ShowNoRoutes();
                    AnalyticsSendEvent(Trace.WARNING, "MapPositionNotMatch", new Dictionary<string, string>() { { "SERVICECODE", Configuration.PhysicalId }, { "LATITUD", MapView.Map.CameraPosition.Target.Latitude.ToString() }, { "LONGITUD", MapView.Map.CameraPosition.Target.Longitude.ToString() } });
                }
                else
                {
                    // The offline check comes after the "-1" test, so an unmatched pick still
                    // shows the popup without a network.
                    if (NetworkService.IsNetworkAvailable)
                    {
                        await ShowProgressDialog();

                        // Arrival fields are written before the route request, so they stay set on
                        // Configuration even when no route is found.
                        Configuration.ArrivalAddress = place.Description;
                        Configuration.ArrivalLatitude = MapView.Map.CameraPosition.Target.Latitude;
                        Configuration.ArrivalLongitude = MapView.Map.CameraPosition.Target.Longitude;

                        PolylineExtendDto polyline = await googlePlacesService.GetPolylineRouteFromCoordinate(
                            new List<double>() { Configuration.OriginLatitud, Configuration.OriginLongitud },
                            new List<double>() { Configuration.ArrivalLatitude, Configuration.ArrivalLongitude }, Configuration.Event);

                        // A null Duration is the only signal here that the service found no route;
                        // Distance is not checked on its own.
                        if (polyline.Duration != null)
                        {
                            Configuration.Distance = polyline.Distance;
                            Configuration.Duration = polyline.Duration;

                            AnalyticsSendEvent(Trace.BUSINESS, "SafetyRouteShortConfiguration");
                            // The same Configuration instance is passed on, so later screens edit
                            // this object rather than a copy.
                            await NavigationService.NavigateTo<SafetyRouteShortConfigurationViewModel>(Configuration);
                        }
                        else
                        {
                            await ShowNoRoutes();
                            AnalyticsSendEvent(Trace.WARNING, "NoRoutesFound",
                                new Dictionary<string, string>()
                                {
                                    { "SERVICECODE", Configuration.PhysicalId },
                                    { "ORIGIN", Configuration.OriginAddress },
                                    { "DESTINATION", Configuration.ArrivalAddress },
                                });
                        }
                    }
                    else
                    {
                        ToastService.LongAlert(TranslateService.Get("strOffline"));
                    }
                }
            }
            catch (Exception ex)
            {
                SendException(ex, ExceptionCode.ERROR_ASSIGN_ROUTE, true);
            }
            finally
            {
                // Runs on every path, including the offline and "-1" branches where the dialog was
                // never shown.
                HideProgressDialog();
            }
        }

        /// <summary>
        /// Shows the routes warning.
        /// </summary>
        private async Task ShowNoRoutes()
        {
            AnalyticsSendEvent(Trace.WARNING, "NoRoutesToLocation");

            // The model is captured before the popup is pushed, and the popup's view model is
            // initialized with it only after the push completes.
            SafetyRouteModel context = Configuration;
            SafetyRouteNoRoutesView pr = new SafetyRouteNoRoutesView();
            pr.Animation = new ScaleAnimation
            {
                PositionIn = MoveAnimationOptions.Right,
                PositionOut = MoveAnimationOptions.Left
            };
            await PopupNavigation.Instance.PushAsync(pr);
            // Initialization is skipped if the popup's binding context does not implement
            // IViewModelBase.
            if (pr.BindingContext is IViewModelBase modalContext)
            {
                await modalContext.Initialize(context);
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
            try
            {
                // Navigation data of any other type leaves Configuration unchanged, and the reads
                // below then depend on an earlier value.
                if (navigationData != null)
                {
                    if (navigationData is SafetyRouteModel route)
                    {
                        Configuration = route;
                    }
                }

                await MapView.Initialize(new MapDto(ActionMap.SMART));

                List<double> latitude = new List<double>()
                {
                    Configuration.OriginLatitud,
                };
                List<double> longitude = new List<double>()
                {
                    Configuration.OriginLongitud,
                };
                // With a single origin point the distance is derived from one coordinate pair and
                // doubled to leave margin around it before choosing a zoom.
                double distance = Functions.GetDistance(latitude, longitude) * 2.0;

                // An arrival chosen earlier replaces the origin with the first result's bounds, so
                // the map frames that area instead. This compares against the empty string only,
                // so a null address also takes this branch.
                if (Configuration.ArrivalAddress != string.Empty)
                {
                    latitude = Configuration.ArrivalPlace.Results.First().LatitudeBounds;
                    longitude = Configuration.ArrivalPlace.Results.First().LongitudeBounds;
                    distance = Functions.GetDistance(latitude, longitude) * 2.0;
                }

                double zoom = Functions.GetZoom(distance);
                // Zoom levels above 14 are raised by a further 2, e.g. 15 becomes 17, while 14 or
                // less is kept as is.
                zoom += zoom > 14.0 ? 2 : 0;

                MapView.CenterToRegion(latitude, longitude, zoom);
            }
            catch (Exception ex)
            {
                SendException(ex, ExceptionCode.ERROR_MAP, true);
            }
        }

        #endregion Base Methods
    }
}
