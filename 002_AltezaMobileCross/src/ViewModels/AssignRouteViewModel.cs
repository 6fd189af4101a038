using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Services.TrafficControl;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.Traffic;
using Alteza.Mobile.Model.Vehicle;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.ViewModels
{
    /// <summary>
    ///     The Assign Route ViewModel.
    /// </summary>
    /// <seealso cref="Alteza.Mobile.Cross.Core.ViewModels.Base.ViewModelBase" />
    public class AssignRouteViewModel : ViewModelBase
    {
        private readonly IGooglePlacesService googlePlacesService;
        private readonly ITrafficControlService trafficControlService;
        private string currentLocation;
        private string destination;
        private TrafficControlModelDto trafficControl;
        /// <summary>
        ///     Initializes a new instance of the <see cref="AssignRouteViewModel" /> class.
        /// </summary>
        public AssignRouteViewModel(
            ITrafficControlService trafficControlService,
            IGooglePlacesService googlePlacesService)
        {
            // The destination record is built from the signed-in user at construction; User, its
            // Security and its Preferences.TimeZone must already be set.
            TrafficControl = new TrafficControlModelDto
            {
                AssignedRouteModel = new AssignRouteModel(),
                IsLocation = true,
                IsDestination = true,
                CustomerId = User.CustomerId,
                UserName = User.Security.UserName,
                UnitTimeZone = User.Preferences.TimeZone.UnitTimeZone
            };
            // The map view model is resolved from the container rather than injected, and routes
            // are drawn on it by SetPropertiesDestination.
            MapView = Startup.Resolve<MapViewModel>();
            this.trafficControlService = trafficControlService;
            this.googlePlacesService = googlePlacesService;
        }
        /// <summary>
        ///     Gets or sets the map view.
        /// </summary>
        /// <value>
        ///     The map view.
        /// </value>
        public MapViewModel MapView { get; set; }
        /// <summary>
        ///     Initializes the view model with the navigation data.
        /// </summary>
        /// <returns></returns>
        public override async Task Initialize(object navigationData)
        {
            if (navigationData != null)
            {
                if (navigationData is EventModel @event)
                {
                    this.TrafficControl.Vehicle = @event;

                    // Longitude is passed before latitude; this order must match the service
                    // signature. The first result's formatted address becomes the start point, and
                    // an empty result list throws out of Initialize.
                    var response = await trafficControlService.GetCurrentLocationInAddress(this.TrafficControl.Vehicle.Longitude.ToString(), this.TrafficControl.Vehicle.Latitude.ToString());
                    this.CurrentLocation = response.Results.First().FormattedAddress;
                }
            }
        }
        /// <summary>
        ///     Gets or sets the current location.
        /// </summary>
        /// <value>
        ///     The current location.
        /// </value>
        public string CurrentLocation
        {
            get => this.currentLocation;
            set => SetPropertyValue(ref this.currentLocation, value);
        }
        /// <summary>
        ///     Gets or sets the destination.
        /// </summary>
        /// <value>
        ///     The destination.
        /// </value>
        public string Destination
        {
            get => this.destination;
            set => SetPropertyValue(ref this.destination, value);
        }
        /// <summary>
        ///     Gets or sets the traffic control.
        /// </summary>
        /// <value>
        ///     The traffic control.
        /// </value>
        public TrafficControlModelDto TrafficControl
        {
            get => this.trafficControl;
            set => SetPropertyValue(ref this.trafficControl, value);
        }
        /// <summary>
        ///     Gets the assign route command.
        /// </summary>
        /// <value>
        ///     The assign route command.
        /// </value>
        public ICommand AssignRouteCommand => new RelayCommandAsync(AssignRoute);
        /// <summary>
        ///     Gets the current location focused command.
        /// </summary>
        /// <value>
        ///     The current location focused command.
        /// </value>
        public ICommand CurrentLocationFocusedCommand => new RelayCommandAsync(CurrentLocationFocused);
        /// <summary>
        ///     Gets the destination focused command.
        /// </summary>
        /// <value>
        ///     The destination focused command.
        /// </value>
        public ICommand DestinationFocusedCommand => new RelayCommandAsync(DestinationFocused);
        /// <summary>
        ///     Gets the invert locations command.
        /// </summary>
        /// <value>
        ///     The invert locations command.
        /// </value>
        public ICommand InvertLocationsCommand => new RelayCommand(InvertLocations);
        /// <summary>
        ///     Gets the notice aproximate command.
        /// </summary>
        /// <value>
        ///     The notice aproximate command.
        /// </value>
        public ICommand NoticeAproximateCommand => new RelayCommand(NoticeAproximate);
        /// <summary>
        ///     Called when the field of the specified type gets the focus.
        /// </summary>
        /// <param name="type">The type.</param>
        public async Task OnFocus(Type type)
        {
            switch (type)
            {
                case Type.Source:
                    await CurrentLocationFocused();
                    break;
                case Type.Destination:
                    await DestinationFocused();
                    break;
            }
        }
        public void OnTextChange(Type type)
        {
            switch (type)
            {
                case Type.Source:
                    SetPropertiesSource();
                    break;
                case Type.Destination:
                    SetPropertiesDestination();
                    break;
            }
        }
        /// <summary>
        ///     Assigns the route.
        /// </summary>
        private async Task AssignRoute()
        {
            try
            {
                // Both addresses need at least 4 characters; shorter input, including empty, makes
                // the command do nothing. A null CurrentLocation or Destination throws and is
                // reported as ERROR_ASSIGN_ROUTE.
                if (CurrentLocation.Length >= 4 && Destination.Length >= 4)
                {
                    if (NetworkService.IsNetworkAvailable)
                    {
                        await ShowProgressDialog("strMessageAssigningRoute");

                        try
                        {
                            this.TrafficControl.AssignedRoute = await trafficControlService.AssignRouteToVehicleSelected(this.TrafficControl);

                            AnalyticsSendEvent(Trace.Success, "AssignRoute");

                            // StatusCode "Created" counts as success and "Conflict" as a route already
                            // assigned; any other code or a null result only shows a failure toast and
                            // keeps the page open.
                            if (this.TrafficControl.AssignedRoute != null && this.TrafficControl.AssignedRoute.StatusCode == "Created")
                            {
                                this.TrafficControl.StateRoute = "ASSIGNING";
                                // The vehicle is marked ASSIGNING locally so the vehicle list shows
                                // the state without waiting for a reload.
                                this.TrafficControl.Vehicle.TrafficRoute = new TrafficRouteModel
                                {
                                    StateRoute = "ASSIGNING"
                                };
                                ToastService.ShortAlert(string.Format(TranslateService.Get("strRouteAssign"), this.TrafficControl.Vehicle.ServiceCode));
                                await NavigationService.GoToBackHome(LoadPage.OnAppering, typeof(VehicleViewModel));
                            }
                            else if (this.TrafficControl.AssignedRoute != null && this.TrafficControl.AssignedRoute.StatusCode == "Conflict")
                            {
                                DialogService.ShowDialog(TranslateService.Get("strStateRouteAssigned"), "");
                                await NavigationService.GoBack();
                            }
                            else
                            {
                                ToastService.LongAlert(TranslateService.Get("strFailedAssignRoute"));
                            }
                        }
                        finally
                        {
                            // Hidden on every path, including when the service call throws.
                            HideProgressDialog();
                        }
                    }
                    else
                    {
                        ToastService.LongAlert(TranslateService.Get("strOffline"));
                    }
                }
            }
            catch (Exception e)
            {
                this.SendException(e, ExceptionCode.ERROR_ASSIGN_ROUTE);
            }
        }
        /// <summary>
        ///     Currents the location focused.
        /// </summary>
        private async Task CurrentLocationFocused()
        {
            if (NetworkService.IsNetworkAvailable)
            {
                // HasDestination tells the search page which field it fills: false means the start
                // point.
                this.TrafficControl.HasDestination = false;

                if (!string.IsNullOrEmpty(CurrentLocation))
                {
                    TrafficControl.FindDestinationOrLocation = CurrentLocation;
                }

                // The search page receives this view model, so its choice is written back to
                // CurrentLocation or Destination.
                await NavigationService.NavigateModalPage<SearchPlaceViewModel>(this);
            }
            else
            {
                ToastService.LongAlert(TranslateService.Get("strOffline"));
            }
        }
        /// <summary>
        ///     Destinations the focused.
        /// </summary>
        /// <returns></returns>
        private async Task DestinationFocused()
        {
            if (NetworkService.IsNetworkAvailable)
            {
                this.TrafficControl.HasDestination = true;

                if (!string.IsNullOrEmpty(Destination))
                {
                    this.TrafficControl.FindDestinationOrLocation = Destination;
                }

                await NavigationService.NavigateModalPage<SearchPlaceViewModel>(this);
            }
            else
            {
                ToastService.LongAlert(TranslateService.Get("strOffline"));
            }
        }

        /// <summary>
        ///     Inverts the locations.
        /// </summary>
        private void InvertLocations()
        {
            try
            {
                if (NetworkService.IsNetworkAvailable)
                {
                    // Swaps only when both fields are non-empty and Destination has at least 4
                    // characters, the same minimum used by AssignRoute.
                    if (!string.IsNullOrEmpty(CurrentLocation) && !string.IsNullOrEmpty(Destination) && Destination.Length >= 4)
                    {
                        var locations = CurrentLocation.Clone().ToString();
                        this.CurrentLocation = this.Destination;
                        this.Destination = locations;
                    }
                }
                else
                {
                    ToastService.LongAlert(TranslateService.Get("strOffline"));
                }

            }
            catch (Exception e)
            {
                this.SendException(e, ExceptionCode.ERROR_INVERT_LOCATIONS);
            }
        }
        /// <summary>
        ///     Notices the aproximate.
        /// </summary>
        private void NoticeAproximate()
        {
            ToastService.LongAlert(TranslateService.Get("strNoticeAproximate"));
        }
        /// <summary>
        ///     Sets the properties destination.
        /// </summary>
        private async void SetPropertiesDestination()
        {
            try
            {
                // A route is requested only when both addresses have at least 4 characters; null
                // or shorter input leaves the old polyline and map unchanged.
                if (Destination?.Length >= 4)
                {
                    if (CurrentLocation?.Length >= 4)
                    {
                        if (NetworkService.IsNetworkAvailable)
                        {
                            TrafficControl.Destination = this.Destination;
                            this.TrafficControl.Polyline = await googlePlacesService.GetPolylineRoute(this.CurrentLocation, this.Destination, null);

                            // An empty polyline means the destination could not be routed;
                            // FindLocation records whether a route was drawn.
                            if (this.TrafficControl.Polyline.Position.Any())
                            {
                                this.TrafficControl.FindLocation = true;
                                // ActionMap.MapPolyline draws the route and its end pins on the
                                // map.
                                await this.MapView.Initialize(new MapDto(ActionMap.MapPolyline, this.TrafficControl.Polyline));
                            }
                            else
                            {
                                this.TrafficControl.FindLocation = false;
                                this.ToastService.ShortAlert(TranslateService.Get("strFailedDestination"));
                            }
                        }
                        else
                        {
                            ToastService.LongAlert(TranslateService.Get("strOffline"));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                this.SendException(e, ExceptionCode.ERROR_SET_PROPERTIES_DESTINATION);
            }
        }
        /// <summary>
        ///     Sets the properties source.
        /// </summary>
        private void SetPropertiesSource()
        {
            try
            {
                // Shorter text is not copied, so TrafficControl keeps its previous start point
                // until the input reaches 4 characters.
                if (CurrentLocation?.Length >= 4)
                {
                    TrafficControl.CurrentLocation = this.CurrentLocation;
                }
            }
            catch (Exception e)
            {
                this.SendException(e);
            }
        }
        public enum Type
        {
            Source,
            Destination
        }
    }
}
