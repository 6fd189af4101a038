using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Controls.ViewModels;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Helpers;
using Alteza.Mobile.Cross.Providers.Phone;
using Alteza.Mobile.Cross.Providers.Snack;
using Alteza.Mobile.Cross.Services.TrafficControl;
using Alteza.Mobile.Cross.Services.Vehicle;
using Alteza.Mobile.Cross.ViewModels.Interfaces;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.Traffic;
using Alteza.Mobile.Model.Vehicle;
using Alteza.Mobile.Model.VehicleRoute;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.ViewModels
{
    public class VehicleDetailViewModel : ViewModelBase, IMapEventPin
    {
        #region Private Properties

        readonly ICommandService commandService;
        readonly IFuelLevelService fuelLevelService;
        readonly IGooglePlacesService googlePlacesService;
        readonly IPhoneExtendService phoneExtendService;
        readonly ISnackBarService snackBarService;
        readonly ISynchronizedService synchronizedService;
        readonly ITrafficControlService trafficControlService;
        readonly IVehicleRouteService vehicleRouteService;
        CommandStep commandStep;
        List<CommandModel> defaultCommands;
        ImageSource imageSource;
        bool isActionsVehicleControl;
        bool isRunningCommand;
        bool mapImageVisible;
        ObservableCollection<MenuActionsModel> menuActionsVehicle;
        VehicleDetailModel vehicleDetail;
        EventModel eventModel;
        bool isLatam;
        bool noSignal;

        #endregion Private Properties

        #region Public Properties

        public CommandStep CommandStep
        {
            get { return commandStep; }
            set { SetPropertyValue(ref commandStep, value); }
        }

        public List<CommandModel> DefaultCommands
        {
            get { return defaultCommands; }
            set { SetPropertyValue(ref defaultCommands, value); }
        }

        public EventModel Event
        {
            get { return eventModel; }
            set { SetPropertyValue(ref eventModel, value); }
        }

        public ImageSource ImageSource
        {
            get { return imageSource; }
            set { SetPropertyValue(ref imageSource, value); }
        }

        public bool IsActionsVehicleControl
        {
            get { return isActionsVehicleControl; }
            set { SetPropertyValue(ref isActionsVehicleControl, value); }
        }
        public bool IsLatam
        {
            get { return isLatam; }
            set { SetPropertyValue(ref isLatam, value); }
        }

        public bool IsRunningCommand
        {
            get { return isRunningCommand; }
            set { SetPropertyValue(ref isRunningCommand, value); }
        }

        public bool MapImageVisible
        {
            get { return mapImageVisible; }
            set { SetPropertyValue(ref mapImageVisible, value); }
        }
        public MapViewModel MapView { get; }

        public ObservableCollection<MenuActionsModel> MenuActionsVehicle
        {
            get { return menuActionsVehicle; }
            set { SetPropertyValue(ref menuActionsVehicle, value); }
        }

        public OptionsPhoneViewModel OptionContext { get; }

        public VehicleDetailModel VehicleDetail
        {
            get { return vehicleDetail; }
            set { SetPropertyValue(ref vehicleDetail, value); }
        }

        public bool NoSignal { get => noSignal; set => SetPropertyValue(ref noSignal, value); }
        public SafetyRouteActivationViewModel SafetyRouteContext { get; set; }

        public SafetyRouteDetailViewModel SafetyRouteDetailContext { get; set; }

        public SafetyRouteContactViewModel SafetyRouteContactContext { get; set; }

        #endregion Public Properties

        #region Commands

        /// <summary>
        /// Each access of a command property builds a new command instance.
        /// </summary>
        public ICommand CallCentralCommand => new RelayCommand(CallCentralCmd);

        public ICommand DetailCommand => new RelayCommandAsync<CommandModel>(DetailCommandCmd);

        public ICommand GoToBackRouteCommand => new RelayCommandAsync(GoToBackRouteCmd);

        public ICommand HideActionsVehicleCommand => new RelayCommand(HideActionsVehicle);

        public ICommand HideOptionsCommand => new RelayCommand(HideOptionsCmd);

        public ICommand InterrogateDetailCommand => new RelayCommandAsync(InterrogateDetailCmd);

        public ICommand NavigateActionsVehicleCommand => new RelayCommandAsync<MenuActionsModel>(NavigateActions);

        public ICommand RouteCommand => new RelayCommandAsync(RouteCmdAsync);

        public ICommand ShareCommand => new RelayCommandAsync(ShareCmd);

        public ICommand SwipeDownFrameCommand => new RelayCommand(SwipeDownCmd);

        public ICommand SwipeUpFrameCommand => new RelayCommand(SwipeUpCmd);

        public ICommand TapFrameCommand => new RelayCommand(TapFrameCmd);

        public ICommand TurnOffDetailCommand => new RelayCommandAsync(TurnOffDetailCmd);

        public ICommand ActiveSaveModeCommand => new RelayCommand(ActiveSaveModeCmd);

        #endregion Commands

        #region Construct

        /// <summary>
        /// Snack bar, phone options, map, and safety route contexts are resolved from the container
        /// rather than injected.
        /// </summary>
        public VehicleDetailViewModel(IFuelLevelService fuelLevelService, ICommandService commandService, IVehicleRouteService vehicleRouteService,
            ITrafficControlService trafficControlService, IGooglePlacesService googlePlacesService, IPhoneExtendService phoneExtendService,
            ISynchronizedService synchronizedService)
        {
            VehicleDetail = new VehicleDetailModel();
            this.commandService = commandService;
            this.fuelLevelService = fuelLevelService;
            snackBarService = Startup.Resolve<ISnackBarService>();
            this.vehicleRouteService = vehicleRouteService;
            this.trafficControlService = trafficControlService;
            this.phoneExtendService = phoneExtendService;
            this.synchronizedService = synchronizedService;
            this.googlePlacesService = googlePlacesService;

            OptionContext = Startup.Resolve<OptionsPhoneViewModel>();
            MapView = Startup.Resolve<MapViewModel>();

            OptionContext.CountryId = User.CountryId;
            IsLatam = User.IsLatam;
            // Starts as no signal until Initialize reads the event state.
            NoSignal = true;

            // Handlers are attached before Init, so any update raised during Init reaches this
            // view model.
            this.synchronizedService.OnEventUpdate += SynchronizedService_OnEventUpdate;
            this.synchronizedService.OnLocationUpdate += SynchronizedService_OnLocationUpdate;
            this.synchronizedService.Init(Model.Enumerations.SourceAction.ViewDetail, ViewName);

            SafetyRouteContext = Startup.Resolve<SafetyRouteActivationViewModel>();
            // Puts the safety route activation into single-vehicle mode for this screen.
            SafetyRouteContext.GeneralMode = false;

            SafetyRouteDetailContext = Startup.Resolve<SafetyRouteDetailViewModel>();
            // The safety route detail shares this view's map instance, so both draw on the same
            // map.
            SafetyRouteDetailContext.MapView = MapView;

            SafetyRouteContactContext = Startup.Resolve<SafetyRouteContactViewModel>();
        }

        #endregion Construct

        #region Public Methods

        public async Task GetFuelLevel()
        {
            try
            {
                if (NetworkService.IsNetworkAvailable)
                {
                    // Only one service code is requested, so only the first returned level is
                    // used. A null or empty response hides the fuel level.
                    var vehicles = new List<string> { Event.ServiceCode };
                    var fuelLevelResponse = await fuelLevelService.GetFuelLevelsAsync(User.Security, vehicles.ToArray());
                    VehicleDetail.FuelLevel = fuelLevelResponse?.FirstOrDefault();
                    VehicleDetail.IsVisibleFuelLevel = VehicleDetail.FuelLevel != null;
                }
            }
            catch (Exception ex)
            {
                SendException(ex, true);
            }
        }

        public override async Task Initialize(object navigationData)
        {
            // Only an EventModel starts loading. Any other or null navigation data leaves the view
            // empty.
            if (navigationData != null)
                if (navigationData is EventModel solicitudeEvent)
                {
                    Event = solicitudeEvent;
                    // Any state other than Transmitting counts as no signal.
                    NoSignal = Event.State != VehicleState.Transmitting;
                    await InitialLoad();
                }
        }

        public Task PinClicked(string label)
        {
            AnalyticsSendEvent(Trace.pin, "PinClicked");

            // Each pin tap toggles the actions panel, so a second tap closes it.
            IsActionsVehicleControl = !IsActionsVehicleControl;
            return Task.CompletedTask;
        }

        public async Task ShareCmd()
        {
            byte[] imageResonse = null;
            try
            {
                AnalyticsSendEvent(Trace.share, "Detail");
                // IsLatam is cleared while the snapshot is taken and restored from User in
                // finally, whatever the outcome.
                if (User.IsLatam)
                    IsLatam = false;
                MapImageVisible = true;
                VehicleDetail.IsVisibleShare = false;
                await ShowProgressDialog();

                // The file name comes from the vehicle alias. FileMode.Create overwrites any
                // earlier snapshot with the same name.
                var fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Event.Alias + ".png");
                var snapShot = await MapView.TakeSnapShot();
                using (var fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    snapShot.CopyTo(fs);
                }

                var request = new ShareFileRequest
                {
                    Title = TranslateService.Get("strShareLocation"),
                    File = new ShareFile(fileName)
                };
                await Share.RequestAsync(request);

                // Deleted only after the share sheet returns. An exception before this line leaves
                // the file on disk.
                File.Delete(fileName);
            }
            catch (Exception ex)
            {
                SendException(ex, true);
            }
            finally
            {
                // Restores the share-related UI state even when the snapshot or share throws.
                IsLatam = User.IsLatam;
                VehicleDetail.IsVisibleShare = true;
                MapImageVisible = false;
                if (imageResonse == null)
                    HideProgressDialog();
            }
        }

        #endregion Public Methods

        #region Private Methods

        private void CallCentralCmd()
        {
            if (User.IsLatam)
            {
                // With WhatsApp available, the options panel replaces the detail grid. Otherwise
                // the call is placed at once. Non-Latam users get no action.
                if (OptionContext.WhatsappVisible)
                {
                    VehicleDetail.IsVisibleOptions = true;
                    VehicleDetail.IsVisibleDetailGrid = false;
                }
                else
                    OptionContext.UseCallCentralCommand.Execute(null);
            }
        }

        private async Task DetailCommandCmd(CommandModel command)
        {
            AnalyticsSendEvent(Trace.click, command.Type.ToString());
            try
            {
                // Marks the vehicle busy before dispatching. Only the exception path resets it
                // here; TurnOn also resets it in its own finally block.
                Event.InProcess = true;
                switch (command.Type)
                {
                    case CommandModel.CommandType.TurnOn:
                        await TurnOn();
                        break;

                    case CommandModel.CommandType.TurnOff:
                        await TurnOff();
                        break;

                    case CommandModel.CommandType.Interrogate:
                        // Interrogate sends the command directly, while the other two branches
                        // navigate to a command page.
                        Interrogate();
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Event.InProcess = false;
                SendException(ex, true);
            }
        }

        private async Task FillActions()
        {
            MenuActionsVehicle = await trafficControlService.FillActionsVehicle(User.Security, User.CustomerId, Event.TrafficRoute);
        }

        private async Task FinishRoute(EventModel model)
        {
            try
            {
                if (NetworkService.IsNetworkAvailable)
                {
                    await ShowProgressDialog("strMessageFinalizingRoute");
                    // Without a route state nothing is sent, and the method returns quietly.
                    // Finally still hides the progress dialog.
                    if (model.TrafficRoute != null && !string.IsNullOrEmpty(model.TrafficRoute.StateRoute))
                    {
                        var reponse = await trafficControlService.FinishRouteToVehicleSelected(model.TrafficRoute);
                        AnalyticsSendEvent(Trace.finish, "FinishRoute");
                        // Only the status text "Created" counts as success. Any other status, or a
                        // null response, shows the failure dialog.
                        if (reponse != null && reponse.StatusCode == "Created")
                        {
                            // Navigates home first, then shows the toast, so the confirmation
                            // appears over the home page.
                            await NavigationService.GoToBackHome(LoadPage.OnAppering, typeof(VehicleViewModel));
                            ToastService.ShortAlert(string.Format(TranslateService.Get("strMessageFinishRoute"), model.ServiceCode));
                        }
                        else
                            DialogService.ShowDialog(TranslateService.Get("strFailedFinishRoute"), "");
                    }
                    else
                        return;
                }
                else
                    ToastService.LongAlert(TranslateService.Get("strOffline"));
            }
            catch (Exception ex)
            {
                SendException(ex, true);
            }
            finally
            {
                HideProgressDialog();
            }
        }

        private async Task GoToBackRouteCmd()
        {
            await NavigationService.CurrentPage.PopAsync();
        }

        private void HideActionsVehicle()
        {
            IsActionsVehicleControl = false;
        }

        private void HideOptionsCmd()
        {
            VehicleDetail.IsVisibleOptions = false;
            VehicleDetail.IsVisibleDetailGrid = true;
        }

        private async Task InitialLoad()
        {
            try
            {
                if (NetworkService.IsNetworkAvailable)
                {
                    DefaultCommands = await commandService.GetDefaultCommands(User.Security, User);
                    VehicleDetail.IsVisibleDetailGrid = true;
                    VehicleDetail.IsVisibleShare = true;
                    VehicleDetail.NoSignal = NoSignal;
                    // Assumes Event.SafetyRoute is not null. A null value throws here and lands in
                    // the catch below.
                    VehicleDetail.IsActiveSafetyRoute = Event.SafetyRoute.ActiveService;
                    // These three run without being awaited, so the progress dialog below is
                    // hidden before fuel, actions and routes have loaded. GetFuelLevel catches its
                    // own exceptions.
                    GetFuelLevel().ConfigureAwait(false);
                    FillActions().ConfigureAwait(false);
                    InitializeRoutes().ConfigureAwait(false);
                    VehicleDetail.Event = Event;
                    SafetyRouteContext.VehicleSource = VehicleDetail;
                    SafetyRouteDetailContext.ServiceSource = Event.SafetyRoute;
                    SafetyRouteContactContext.ServiceCode = Event.ServiceCode;
                    SafetyRouteContactContext.GetContact().ConfigureAwait(false);
                    HideProgressDialog();
                }
                else
                    ToastService.ShortAlert(TranslateService.Get("strOffline"));
            }
            catch (Exception ex)
            {
                SendException(ex, ExceptionCode.ERROR_GET_DETAIL_VEHICLE, true);
            }
        }

        private async Task InitializeRoutes()
        {
            // A vehicle with a traffic route and a route state shows the route polyline. Otherwise
            // it shows the single vehicle on a standard map.
            if (Event.TrafficRoute != null && Event.TrafficRoute.StateRoute != null)
            {
                var route = await trafficControlService.GetRoute(Event.TrafficRoute.RouteId, Event.TrafficRoute.TripId);
                // When the route lookup returns null, the map is not initialized at all.
                if (route != null)
                {
                    var polyline = await googlePlacesService.GetPolylineRoute(route.StartPoint.Street, route.EndPoint.Street, Event);
                    await MapView.Initialize(new Model.Dto.MapDto(ActionMap.RouteDetail, polyline, Model.Enumerations.PermissionMap.Watch));
                }
            }
            else
            {
                var vehicleList = new List<EventModel> { Event };
                await MapView.Initialize(new Model.Dto.MapDto(ActionMap.Standard, vehicleList, Model.Enumerations.PermissionMap.Watch));
            }
        }

        private void Interrogate()
        {
            SendInterrogate(Event);
        }

        private async Task InterrogateDetailCmd()
        {
            // Interrogate from the detail button opens the location command page, unlike the
            // command list, which sends directly.
            var commandDto = new CommandDto(CommandStep.Interrogate, Event, SourceAction.ViewDetail);
            await NavigationService.NavigateTo<CommandLocationViewModel>(commandDto);
        }

        private async Task NavigateActions(MenuActionsModel arg)
        {
            AnalyticsSendEvent(Trace.click, arg.Type.ToString());
            switch (arg.Type)
            {
                case MenuActionsModel.CommandType.AssignRoute:
                    await NavigationService.NavigateTo<AssignRouteViewModel>(Event);
                    break;

                case MenuActionsModel.CommandType.FinishRoute:
                    await FinishRoute(Event);
                    break;

                case MenuActionsModel.CommandType.ViewHistory:
                    await NavigationService.NavigateTo<RouteHistoryViewModel>(Event);
                    break;

                case MenuActionsModel.CommandType.ViewIndicators:
                    await NavigateIndications();
                    break;

                default:
                    break;
            }
        }

        private async Task NavigateIndications()
        {
            try
            {
                AnalyticsSendEvent(Trace.navigation, "NavigateIndications");
                if (await DialogService.ShowConfirm(TranslateService.Get("strNavigationMessage"), null, TranslateService.Get("strAccept"),
                                                              TranslateService.Get("strCancel")))
                {
                    phoneExtendService.LaunchMapApp(Event.ServiceCode, Event.Latitude, Event.Longitude,
                                  TranslateService.Get("strOpenWith"), TranslateService.Get("strCancel"));
                }
            }
            catch (Exception ex)
            {
                // Any exception from the confirm dialog or the map launch is reported as the
                // navigation app not being installed.
                SendException(ex, true);
                DialogService.ShowDialog(TranslateService.Get("strAppNotInstalled"), "");
            }
        }

        private async Task RouteCmdAsync()
        {
            try
            {
                AnalyticsSendEvent(Trace.route, "DailyRoute");
                await ShowProgressDialog();
                if (NetworkService.IsNetworkAvailable)
                {
                    VehicleDetail.Event = Event;
                    VehicleDetail.VehicleRoute = new VehicleRouteModel();
                    VehicleDetail.VehicleRoute.VehicleRoutesEvents = await vehicleRouteService.GetCurrentDayVehicleAsync(
                                                                           User.Security, Event, User.Preferences);
                    // A null or empty list of today's events shows a dialog and returns. Finally
                    // still hides the progress dialog.
                    if (VehicleDetail.VehicleRoute.VehicleRoutesEvents == null
                        || !VehicleDetail.VehicleRoute.VehicleRoutesEvents.Any())
                    {
                        DialogService.ShowDialog(TranslateService.Get("strDiagNoRoute"), "");
                        return;
                    }

                    await NavigationService.NavigateModalPage<VehicleRouteViewModel>(VehicleDetail);
                }
                else
                {
                    ToastService.ShortAlert(TranslateService.Get("strOffline"));
                }
            }
            catch (Exception ex)
            {
                ToastService.ShortAlert(TranslateService.Get("strException"));
                SendException(ex, ExceptionCode.ERROR_GET_ROUTE, true);
            }
            finally
            {
                HideProgressDialog();
            }
        }

        private void SendInterrogate(EventModel model)
        {
            // When offline, only a toast is shown and nothing is sent.
            if (NetworkService.IsNetworkAvailable)
                synchronizedService.InterrogateService.SendInterrogate(User.Security, model, true, SourceAction.ViewDetail);
            else
                ToastService.ShortAlert(TranslateService.Get("strOffline"));
        }

        private void ShowSnackBar(bool isValid, EventModel e)
        {
            if (isValid)
            {
                snackBarService.Show(e.DisplayName + " " + TranslateService.Get("strLocatedOK"));
                return;
            }
            // Looks up the stored copy of this vehicle synchronously by blocking on the task's
            // Result before comparing dates.
            var eve = synchronizedService.GetVehicle(User, e.ServiceCode).Result;
            // A stored date equal to or older than the reported one means no newer position
            // arrived, so the locate counts as failed. Only a strictly newer date replaces Event
            // and counts as located.
            if (eve.Date <= e.Date)
            {
                snackBarService.Show(e.DisplayName + " " + TranslateService.Get("strLocatedError"));
            }
            else
            {
                Event = eve;
                snackBarService.Show(e.DisplayName + " " + TranslateService.Get("strLocatedOK"));
            }
            // InProcess is cleared on both the failure and newer-position paths. On the valid path
            // it is left as it was, because the method returns early.
            Event.InProcess = false;
        }

        private void SwipeDownCmd()
        {
            VehicleDetail.IsVisibleDetailGrid = false;
        }

        private void SwipeUpCmd()
        {
            VehicleDetail.IsVisibleDetailGrid = true;
        }

        /// <summary>
        /// Async void event handler: exceptions from ValidateInterrogate are not returned to the
        /// raiser. Valid responses go straight to the snack bar; invalid ones may offer a satellite
        /// retry.
        /// </summary>
        private async void SynchronizedService_OnEventUpdate(object sender, EventUpdate e)
        {
            if (e.CommandResponse.IsValid)
            {
                ShowSnackBar(e.CommandResponse.IsValid, e.Event);
            }
            else
            {
                await ValidateInterrogate(e.CommandResponse);
            }
        }

        /// <summary>
        /// Updates for other vehicles are ignored for Event, but the map is still recentered on the
        /// current Event.
        /// </summary>
        private async void SynchronizedService_OnLocationUpdate(object sender, EventModel e)
        {
            if (e != null && Event != null)
            {
                if (e.ServiceCode == Event.ServiceCode)
                {
                    var safeties = Event.SafetyRoute;
                    // The incoming model replaces Event entirely, so fields not carried by the
                    // update are lost except the safety route handled below.
                    Event = e;
                    // When the update carries no safety route, the previously held one is kept;
                    // when it carries one, the incoming one is used.
                    Event.SafetyRoute = e.SafetyRoute == null ? safeties : e.SafetyRoute;
                    VehicleDetail.Event = Event;
                    SafetyRouteContext.VehicleSource = VehicleDetail;
                    await MapView.Initialize(new Model.Dto.MapDto(ActionMap.Update, e));
                }
            }

            // Runs on every location update, for this vehicle or any other, as long as Event is
            // set. Each run recenters the map on one point.
            if (Event != null)
            {
                var latitude = new List<double> { Event.Latitude };
                var longitude = new List<double> { Event.Longitude };
                MapView.CenterToRegion(latitude, longitude);
            }
        }

        private void TapFrameCmd()
        {
            VehicleDetail.IsVisibleDetailGrid = !VehicleDetail.IsVisibleDetailGrid;
        }

        private async Task TurnOff()
        {
            try
            {
                if (NetworkService.IsNetworkAvailable)
                {
                    await ShowProgressDialog();
                    // Turn-off goes through the location command page, while turn-on uses its own
                    // page.
                    var commandDto = new CommandDto(CommandStep.TurnOff, Event, SourceAction.ViewDetail);
                    await NavigationService.NavigateTo<CommandLocationViewModel>(commandDto);
                }
                else
                {
                    ToastService.ShortAlert(TranslateService.Get("strOffline"));
                }
            }
            catch (Exception ex)
            {
                SendException(ex, ExceptionCode.ERROR_TURN_OFF, true);
            }
            finally
            {
                HideProgressDialog();
            }
        }

        private async Task TurnOffDetailCmd()
        {
            await TurnOff();
        }

        private async Task TurnOn()
        {
            try
            {
                if (NetworkService.IsNetworkAvailable)
                {
                    await ShowProgressDialog();
                    var commandDto = new CommandDto(CommandStep.TurnOn, Event, SourceAction.ViewDetail);
                    await NavigationService.NavigateTo<CommandTurnOnViewModel>(commandDto);
                }
                else
                {
                    ToastService.ShortAlert(TranslateService.Get("strOffline"));
                }
            }
            catch (Exception ex)
            {
                SendException(ex, ExceptionCode.ERROR_TURN_ON, true);
            }
            finally
            {
                // Clears the busy flag once navigation to the turn-on page completes or fails, and
                // also when offline.
                Event.InProcess = false;
                HideProgressDialog();
            }
        }

        /// <summary>
        /// Handles a failed interrogation. Satellite-capable results may offer a retry; all other
        /// results fall through to the snack bar.
        /// </summary>
        private async Task ValidateInterrogate(SendCommandDto sendInterrogationDto)
        {
            bool acceptSatellital = false;
            if (sendInterrogationDto.CommandResult.IsSatellital)
            {
                var iChances = string.Format(TranslateService.Get("strMessageReintentSatellite"),
                                                      sendInterrogationDto.CommandResult.InterrogationsAvailable, 30);
                // The confirm dialog is awaited before the count check, so it always appears, even
                // when no interrogations remain. A retry is sent only when the user accepts and
                // the count is above zero.
                if (await DialogService.ShowConfirm(iChances, TranslateService.Get("strTitleMessageReintentSatellite"),
                                                                    "Yes", "No")
                    && sendInterrogationDto.CommandResult.InterrogationsAvailable > 0)
                {
                    acceptSatellital = true;
                    Event.InProcess = true;
                    // The retry is sent with SourceAction.Satellite and false as the flag, unlike
                    // the ViewDetail send in SendInterrogate, which passes true.
                    synchronizedService.InterrogateService.SendInterrogate(User.Security, sendInterrogationDto.Model, false, SourceAction.Satellite);
                }
                else
                {
                    Event.InProcess = false;
                }
            }

            // When a satellite retry was sent, no result is shown at this point.
            if (!acceptSatellital)
            {
                ShowSnackBar(sendInterrogationDto.IsValid, sendInterrogationDto.Model);
            }
        }

        /// <summary>
        /// MapImageVisible is set to true and then set back to false in finally, so it is false
        /// once the method returns.
        /// </summary>
        public void ActiveSaveModeCmd()
        {
            try
            {
                AnalyticsSendEvent(Trace.show, "Active");
                MapImageVisible = true;
            }
            catch (Exception ex)
            {
                SendException(ex, true);
            }
            finally
            {
                IsLatam = User.IsLatam;
                VehicleDetail.IsVisibleShare = true;
                MapImageVisible = false;
            }
        }

        #endregion Private Methods
    }
}
