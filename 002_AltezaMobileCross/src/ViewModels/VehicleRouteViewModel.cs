using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Infrastructure.Helpers;
using Alteza.Mobile.Cross.Services.Share;
using Alteza.Mobile.Cross.Services.Trip;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.Map;
using Alteza.Mobile.Model.Vehicle;
using Alteza.Mobile.Model.VehicleRoute;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.ViewModels
{
    /// <summary>
    /// Screen showing one vehicle's route on the map. Initialize expects a VehicleDetailModel; any
    /// other navigation data leaves the map empty.
    /// </summary>
    public class VehicleRouteViewModel : ViewModelBase
    {
        #region PROPIEDADES

        public MapViewModel MapView { get; }

        public OptionsPhoneViewModel OptionContext { get; set; }

        #region PRIVATE
        private readonly IGoogleRouteService googleRouteService;
        private readonly IScreenShotService screenShotService;
        private readonly IShareService shareService;

        private EventModel detailEvent;
        private GridLength heightGrid;
        private ImageSource imageSource;
        private bool isLatam;
        private bool isVisibleDetailGrid;
        private bool isVisibleOptions;
        private bool isVisibleShare;
        private bool mapImageVisible;
        private List<Coordinate> coordinates;
        private VehicleRouteModel vehicleRoute;
        #endregion

        #region PUBLIC
        public List<Coordinate> Coordinates
        {
            get => coordinates;
            private set => coordinates = value;
        }

        public EventModel Event
        {
            get => detailEvent;
            set => SetPropertyValue(ref detailEvent, value);
        }

        public GridLength HeightGrid
        {
            get => heightGrid;
            set => SetPropertyValue(ref heightGrid, value);
        }

        public ImageSource ImageSource
        {
            get => imageSource;
            set => SetPropertyValue(ref imageSource, value);
        }

        public bool IsLatam
        {
            get => isLatam;
            set => SetPropertyValue(ref isLatam, value);
        }

        public bool IsVisibleDetailGrid
        {
            get => isVisibleDetailGrid;
            set => SetPropertyValue(ref isVisibleDetailGrid, value);
        }

        public bool IsVisibleOptions
        {
            get => isVisibleOptions;
            set => SetPropertyValue(ref isVisibleOptions, value);
        }

        public bool IsVisibleShare
        {
            get => isVisibleShare;
            set => SetPropertyValue(ref isVisibleShare, value);
        }

        public bool MapImageVisible
        {
            get => mapImageVisible;
            set => SetPropertyValue(ref mapImageVisible, value);
        }

        public VehicleRouteModel VehicleRoute
        {
            get => vehicleRoute;
            set => SetPropertyValue(ref vehicleRoute, value);
        }

        #endregion

        #endregion

        #region COMMAND
        /// <summary>
        /// Each getter builds a fresh command object, so the view gets a new instance on every
        /// read.
        /// </summary>
        public ICommand CallCentralCommand => new RelayCommand(CallCentralCommandCmd);

        public ICommand GoToBackRouteCommand => new RelayCommand(GoToBackRouteCmd);

        public ICommand HideOptionsCommand => new RelayCommand(HideOptionsCmd);

        public ICommand SelectCommand => new RelayCommandAsync<VehicleRouteEventModel>(SelectCommandCmd);

        public ICommand ShareCommand => new RelayCommand(ShareCmd);

        public ICommand SwipeDownFrameCommand => new RelayCommand(SwipeDownFrameCommandCmd);

        public ICommand SwipeUpFrameCommand => new RelayCommand(SwipeUpFrameCommandCmd);

        public ICommand TapFrameCommand => new RelayCommand(TapFrameCommandCmd);

        #endregion

        #region COMMAND METHODS
        /// <summary>
        /// Only Latam users get a response. With WhatsApp available, the options panel replaces the
        /// detail grid; otherwise the call-centre command runs directly.
        /// </summary>
        public void CallCentralCommandCmd()
        {
            if (User.IsLatam)
            {
                if (OptionContext.WhatsappVisible)
                {
                    IsVisibleOptions = true;
                    IsVisibleDetailGrid = false;
                    HeightGrid = new GridLength(0);
                }

                else
                {
                    OptionContext.UseCallCentralCommand.Execute(null);
                }
            }
        }

        /// <summary>
        /// Share flow: hide the overlays, draw the map snapshot into an image, capture the whole
        /// screen, then share that capture.
        /// </summary>
        public async void ShareCmd()
        {
            byte[] imageResonse = null;
            try
            {
                AnalyticsSendEvent(Trace.SharedRoute, "SharedRoute");

                // Clearing IsLatam hides the Latam-only controls so they stay out of the captured
                // screen; the finally block restores it from User.
                if (User.IsLatam)
                {
                    IsLatam = false;
                }

                MapImageVisible = true;
                IsVisibleShare = false;

                await ShowProgressDialog();

                Stream streamMap = await MapView.TakeSnapShot();
                // The lambda reuses one stream, so the image source can only be read once. It must
                // be consumed before another load.
                ImageSource = ImageSource.FromStream(() => streamMap);

                if (!ImageSource.IsEmpty)
                {
                    // The short wait gives the snapshot image time to render before the screen is
                    // captured.
                    await Task.Delay(400);
                    imageResonse = await screenShotService.CaptureScreen();
                    if (imageResonse != null)
                    {
                        // The dialog is hidden before sharing so it doesn't cover the share sheet.
                        // When no capture exists, the finally block hides it instead.
                        HideProgressDialog();
                        await shareService.ShareImage("compartir", "", imageResonse);
                    }
                }
            }
            catch (Exception ex)
            {
                SendException(ex, Enum.ExceptionCode.ERROR_ROUTE_SHARE);
            }
            finally
            {
                IsLatam = User.IsLatam;
                IsVisibleShare = true;
                MapImageVisible = false;

                // The dialog is hidden here only when no capture was made, because the success
                // path already hid it.
                if (imageResonse == null)
                {
                    HideProgressDialog();
                }
            }
        }

        public void SwipeDownFrameCommandCmd()
        {
            IsVisibleDetailGrid = false;
            HeightGrid = new GridLength(0);
        }

        public void SwipeUpFrameCommandCmd()
        {
            IsVisibleDetailGrid = true;
            HeightGrid = GridLength.Star;
        }

        /// <summary>
        /// Toggles the detail grid. A hidden grid gets zero height so the map fills the space; a
        /// shown grid gets star height.
        /// </summary>
        public void TapFrameCommandCmd()
        {
            IsVisibleDetailGrid = !IsVisibleDetailGrid;
            if (!IsVisibleDetailGrid)
            {
                HeightGrid = new GridLength(0);
            }
            else
            {
                HeightGrid = GridLength.Star;
            }
        }
        #endregion

        #region CONSTRUCTOR

        public VehicleRouteViewModel(IShareService shareService,
                                     IScreenShotService screenShotService,
                                     IGoogleRouteService googleRouteService)
        {

            this.shareService = shareService;
            this.screenShotService = screenShotService;
            this.googleRouteService = googleRouteService;

            IsLatam = User.IsLatam;
            MapView = Startup.Resolve<MapViewModel>();
            OptionContext = Startup.Resolve<OptionsPhoneViewModel>();
            OptionContext.CountryId = User.CountryId;
        }
        #endregion

        #region NAVIGATION METHODS

        /// <summary>
        /// Clears nothing when offline or on other data. Progress is always hidden in finally, even
        /// when the route lookup throws.
        /// </summary>
        public override async Task Initialize(object navigationData)
        {
            if (navigationData != null && navigationData is VehicleDetailModel detailVehicle)
            {
                try
                {
                    await ShowProgressDialog();
                    if (NetworkService.IsNetworkAvailable)
                    {

                        IsVisibleDetailGrid = true;
                        IsVisibleShare = true;
                        HeightGrid = GridLength.Star;

                        VehicleRoute = detailVehicle.VehicleRoute;
                        Event = detailVehicle.Event;

                        // Only segments without stopped events feed the snap-to-road request, so
                        // stops don't add points to the drawn line.
                        var snapToRoad = VehicleRoute.VehicleRoutesEvents.Where(x => !x.HasStoppedEvents).SelectMany(x => x.Events).ToList();
                        Coordinates = await googleRouteService.GetGoogleSnapToRoad(snapToRoad);

                        // The start and end addresses come from the first and last segments. With
                        // no segments these are null and the polyline branch throws, which the
                        // catch reports.
                        var startAddress = VehicleRoute.VehicleRoutesEvents.FirstOrDefault();
                        var endAddress = VehicleRoute.VehicleRoutesEvents.LastOrDefault();

                        // A line needs at least two points. With fewer, the single point (or none)
                        // is drawn as a stop pin.
                        if (Coordinates.Count > 1)
                        {
                            await MapView.Initialize(new MapDto(Model.Enumerations.ActionMap.DRAW_POLYLINE, CreatePolyLine(Coordinates, startAddress.InitialAddress, endAddress.EndAddress), PermissionMap.SPATIAL_ROUTE));
                        }
                        else
                        {
                            MapDto mapDto = new MapDto(Model.Enumerations.ActionMap.ADD_PIN, Coordinates, PermissionMap.SPATIAL_ROUTE, "")
                            {
                                IconPin = "stop_map.png",
                            };
                            await MapView.Initialize(mapDto);
                        }
                    }

                    else
                    {
                        ToastService.ShortAlert(TranslateService.Get("strOffline"));
                    }
                }
                catch (Exception ex)
                {
                    SendException(ex, Enum.ExceptionCode.ERROR_VEHICLE_ROUTE);
                }
                finally
                {
                    HideProgressDialog();
                }
            }
        }
        #endregion

        #region PRIVATE METHODS
        private async void GoToBackRouteCmd()
        {
            AnalyticsSendEvent(Trace.GoBack, "GoBack");
            await NavigationService.GoBackModal();
        }

        private void HideOptionsCmd()
        {
            IsVisibleOptions = false;
            IsVisibleDetailGrid = true;
            HeightGrid = GridLength.Star;
        }

        /// <summary>
        /// Marks one segment as selected, redraws the full route, then overlays the selected part
        /// and a pin.
        /// </summary>
        private async Task SelectCommandCmd(VehicleRouteEventModel vehicleRouteSelected)
        {
            try
            {
                if (NetworkService.IsNetworkAvailable)
                {
                    await ShowProgressDialog();

                    AnalyticsSendEvent(Trace.RoutePartSelected, "RoutePartSelected");
                    VehicleRoute.VehicleRoutesEvents.Where(x => x != vehicleRouteSelected).ToList().ForEach(x => x.Selected = false);
                    // Throws when the selected item isn't in the list. The catch then shows the
                    // exception toast.
                    VehicleRoute.VehicleRoutesEvents.FirstOrDefault(x => x == vehicleRouteSelected).Selected = true;

                    PolylineDto routePart = new PolylineDto
                    {
                        Position = new List<Coordinate>(),
                        Color = ((Color)Application.Current.Resources["colorRoutePart"]).GetHexString(),
                        TypePolyline = TypePolyline.RoutePart
                    };

                    // A stopped segment is shown by its first event's position alone. With no
                    // events, Position stays empty and nothing is overlaid.
                    if (vehicleRouteSelected.State == VehicleState.Stopped)
                    {
                        if (vehicleRouteSelected.Events.Any())
                        {
                            var stopEvent = new List<EventDayModel> { vehicleRouteSelected.Events.FirstOrDefault() };
                            routePart.Position = new List<Coordinate>();
                            routePart.Position.Add(new Coordinate
                            {
                                Latitude = stopEvent[0].Latitude,
                                Longitude = stopEvent[0].Longitude,
                            });
                        }
                    }
                    else
                    {
                        routePart.Position = await googleRouteService.GetGoogleSnapToRoad(vehicleRouteSelected.Events);
                    }

                    // Redrawing the whole route first resets the map before the highlighted part
                    // goes on top. Addresses are null here, unlike the first draw.
                    await MapView.Initialize(new MapDto(Model.Enumerations.ActionMap.DRAW_POLYLINE, CreatePolyLine(Coordinates, null, null), PermissionMap.SPATIAL_ROUTE));

                    // The highlight is drawn only with two or more points; a single stop point
                    // gets only the pin below.
                    if (routePart.Position.Count >= 2)
                    {
                        await MapView.Initialize(new MapDto(Model.Enumerations.ActionMap.DRAW_POLYLINE, routePart, PermissionMap.SPATIAL_ROUTE));
                    }

                    // Offline and no-communication segments get no pin, since their positions
                    // aren't tied to a stop.
                    if (routePart.Position.Any() &&
                        vehicleRouteSelected.State != VehicleState.OfflineHighDuration && vehicleRouteSelected.State != VehicleState.OfflineLowDuration && vehicleRouteSelected.State != VehicleState.WithoutCommunication)
                    {
                        MapDto mapDto = new MapDto(ActionMap.ADD_PIN, routePart.Position, PermissionMap.SPATIAL_ROUTE, "")
                        {
                            IconPin = "stop_map.png",
                        };
                        await MapView.Initialize(mapDto);
                    }
                }
                else
                {
                    ToastService.ShortAlert(TranslateService.Get("strOffline"));
                }
            }
            catch (Exception ex)
            {
                ToastService.ShortAlert(TranslateService.Get("strException"));
                SendException(ex, ExceptionCode.ERROR_SELECT_ROUTE);
            }
            finally
            {
                HideProgressDialog();
            }
        }

        public PolylineExtendDto CreatePolyLine(List<Coordinate> coordinates, string startAddress, string endAddress)
        {
            return new PolylineExtendDto
            {
                TypePolyline = TypePolyline.Route,
                Color = ((Color)Application.Current.Resources["colorRoute"]).GetHexString(),
                Position = coordinates,
                StartLocation = new Model.Alarm.LocationModel { Address = startAddress },
                EndLocation = new Model.Alarm.LocationModel { Address = endAddress }
            };
        }
        #endregion
    }
}
