using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Services;

using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Controls.ViewModels;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Extensions;
using Alteza.Mobile.Cross.Providers.Snack;
using Alteza.Mobile.Cross.Services.Feedback;
using Alteza.Mobile.Cross.Services.Invoice;
using Alteza.Mobile.Cross.Services.Security;
using Alteza.Mobile.Cross.Services.ShowMessage;
using Alteza.Mobile.Cross.Services.TrafficControl;
using Alteza.Mobile.Cross.Services.Vehicle;
using Alteza.Mobile.Cross.ViewModels.Interfaces;
using Alteza.Mobile.Cross.ViewModels.SafetyRoute;
using Alteza.Mobile.Cross.Views;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.Invoice;
using Alteza.Mobile.Model.SafetyRoute;
using Alteza.Mobile.Model.Traffic;
using Alteza.Mobile.Model.Vehicle;
using Action = Alteza.Mobile.Cross.Enum.Action;
using CommandModel = Alteza.Mobile.Model.Vehicle.CommandModel;

namespace Alteza.Mobile.Cross.ViewModels {
    public class VehicleViewModel : ViewModelBase, IHomeContent, ISyncEvent, IResultSearch, IFeedback, IWarningSuspended {
        readonly ICommandService commandService;
        readonly IFeedbackService feedbackService;
        readonly IInvoiceService invoiceService;
        readonly IShowMessageService showMessageService;
        readonly ITrafficControlService trafficControlService;
        readonly ISynchronizedService synchronizedService;

        readonly ISnackBarService snackBarService;
        FilterDto filter;
        bool hasVehicles;
        bool isFeedback;
        bool isRunningCommand;
        bool isVisibleOptions;
        bool noSignalTimerStarted;
        bool notFound;
        bool showWarning;
        ObservableCollection<EventModel> vehiclesSource;
        bool visibleCommands;
        string warningText;

        public VehicleViewModel(ICommandService commandService, IInvoiceService invoiceService,
            ITrafficControlService trafficControlService, ISynchronizedService synchronizedService,
            IShowMessageService showMessageService, IFeedbackService feedbackService) {
            this.commandService = commandService;
            this.invoiceService = invoiceService;
            this.trafficControlService = trafficControlService;
            this.synchronizedService = synchronizedService;
            this.showMessageService = showMessageService;
            this.feedbackService = feedbackService;

            OptionContext = Startup.Resolve<OptionsPhoneViewModel>();
            OptionContext.CountryId = User.CountryId;
            HasVehicles = true;
            Feedback = Startup.Resolve<FeedbackViewModel>();
            snackBarService = Startup.Resolve<ISnackBarService>();
            SearchBarContext = Startup.Resolve<SearchBarViewModel>();
            SearchBarContext.Source = this;

            // Subscribes to command responses before Init starts synchronization for this view.
            this.synchronizedService.OnEventUpdate += SynchronizedService_OnEventUpdate;
            this.synchronizedService.Init(SourceAction.HomeContent, this, ViewName);
            VisibleCommands = false;
            SafetyRouteContext = Startup.Resolve<SafetyRouteActivationViewModel>();
            SafetyRouteContext.GeneralMode = true;

            // Routes that other screens activate or deactivate are mirrored into the list and the
            // service cache.
            MessagingCenter.Subscribe<SafetyRouteInUseViewModel, SafetyRouteModel>(this, "SafetyRouteDeactive", (sender, arg) => { OnRouteDeactivated(arg); });
            MessagingCenter.Subscribe<SafetyRouteShortConfigurationViewModel, SafetyRouteModel>(this, "SafetyRouteActivated", (sender, arg) => { OnRouteActivated(arg); });
        }

        public FeedbackViewModel Feedback { get; }

        public FilterDto Filter {
            get => filter;
            set => SetPropertyValue(ref filter, value);
        }

        public bool HasVehicles {
            get => hasVehicles;
            set => SetPropertyValue(ref hasVehicles, value);
        }

        public bool IsFeedback {
            get => isFeedback;
            set => SetPropertyValue(ref isFeedback, value);
        }

        public bool IsRunningCommand {
            get => isRunningCommand;
            set => SetPropertyValue(ref isRunningCommand, value);
        }

        public bool IsVisibleOptions {
            get => isVisibleOptions;
            set => SetPropertyValue(ref isVisibleOptions, value);
        }

        public bool NotFound {
            get => notFound;
            set => SetPropertyValue(ref notFound, value);
        }

        public OptionsPhoneViewModel OptionContext { get; set; }

        public SearchBarViewModel SearchBarContext { get; set; }

        public bool ShowWarning {
            get => showWarning;
            set => SetPropertyValue(ref showWarning, value);
        }

        public ObservableCollection<EventModel> VehiclesSource {
            get => vehiclesSource;
            set => SetPropertyValue(ref vehiclesSource, value);
        }

        public bool VisibleCommands {
            get => visibleCommands;
            set => SetPropertyValue(ref visibleCommands, value);
        }

        public string WarningText {
            get => warningText;
            set => SetPropertyValue(ref warningText, value);
        }

        public SafetyRouteActivationViewModel SafetyRouteContext { get; set; }

        /// <summary>
        /// Each read of one of these command properties creates a new command instance.
        /// </summary>
        public ICommand CallCentralCommand => new RelayCommand(CallCentralCmd);

        public ICommand ClearFilterCommand => new RelayCommandAsync(ClearFilterCmd);

        public ICommand HideOptionsCommand => new RelayCommand(HideOptionsCmd);

        public ICommand LoadVehicleCommand => new RelayCommandAsync(LoadVehicleCmd);

        public ICommand OpenListCommand => new RelayCommandAsync<EventModel>(OpenListCmdAsync);

        public ICommand SelectItemCommand => new Command<ItemTappedEventArgs>(SelectItemCmd);

        public async Task ApplyFilters() {
            AnalyticsSendEvent(Trace.Info, "FilterData");
            VehiclesSource = await LocationService.ApplyFilters(Filter, synchronizedService.Vehicles);
            // NotFound is true when the filtered list is empty.
            NotFound = !VehiclesSource.Any();
        }

        public async Task GetVehicles() {
            try {
                // HasVehicles takes the service's result, while the list itself comes from
                // synchronizedService.Vehicles.
                HasVehicles = await synchronizedService.GetVehicles(User);
                // Each listed vehicle takes its route state from the client's route states.
                if (HasVehicles && NetworkService.IsNetworkAvailable) {
                    var states = await trafficControlService.GetStatusVehicles(User.CustomerId.ToString());
                    foreach (var vehicle in VehiclesSource) {
                        var state = states.FirstOrDefault(s => s.ServiceCode == vehicle.ServiceCode);
                        if (state != null) vehicle.TrafficRoute = new TrafficRouteModel { RouteId = state.RouteId, TripId = state.TripId, StateRoute = state.StateRoute };
                    }
                }
                await synchronizedService.RealTimeManager(User.Preferences.IsRealTime);
            }
            catch (Exception e) {
                SendException(e, ExceptionCode.ERROR_GET_VEHICLES, true);
            }
        }

        /// <summary>
        /// Returns false when the security service cannot be resolved or the user has no security
        /// data.
        /// </summary>
        public bool HasPermissionView() {
            var result = false;
            var securityService = Startup.Resolve<ISecurityService>();

            if (securityService != null && User.Security != null) {
                result = securityService.HasPermissions<VehicleViewModel>(this, User.Security,
                    User.CountryId);
            }

            return result;
        }

        public override async Task Initialize(object navigationData) {
            // Null navigation data does nothing. Only a filter, OnAppering, ReloadData or RealTime
            // (sent by the preferences page) triggers work.
            if (navigationData is null)
                return;

            switch (navigationData) {
                case FilterDto _:
                    await ApplyFilters();
                    break;
                case LoadPage loadPage when loadPage.Equals(LoadPage.OnAppering):
                    await LoadVehicleCmd();
                    break;
                case Action action when action.Equals(Action.ReloadData) || action.Equals(Action.RealTime):
                    await synchronizedService.RealTimeManager(User.Preferences.IsRealTime);
                    break;
            }
        }

        /// <summary>
        /// Returns at once. The feedback check runs later on the UI thread, and its errors are
        /// logged without a message to the user.
        /// </summary>
        public Task LoadPopupNps() {
            if (NetworkService.IsNetworkAvailable) {
                Device.BeginInvokeOnMainThread(async () => {
                    try {
                        var showPopUpFeedback = await feedbackService.AskUser(User.Security, User.Security.UserName);
                        if (showPopUpFeedback) {
                            await NavigationService.NavigateTo<FeedbackViewModel>(LoadPage.OnAppering);
                        }
                    }
                    catch (Exception ex) {
                        SendException(ex, false);
                    }
                });
            }
            else {
                ToastService.ShortAlert(TranslateService.Get("strOffline"));
            }

            return Task.CompletedTask;
        }

        public async Task OnAppearing() {
            try {
                // When the user has selected filters, the cached vehicles are filtered again
                // instead of being reloaded from the service.
                if (Filter != null && Filter.IsSelectedFilters) {
                    await ApplyFilters();
                }
                else {
                    await ShowProgressDialog();
                    await GetVehicles();

                    // The suspension check runs on the UI thread and is not awaited, so loading
                    // the page does not wait for the invoice request. Its errors are logged
                    // without a message to the user.
                    Device.BeginInvokeOnMainThread(async () => {
                        try {
                            await ServiceSuspensionAnalyzer();
                        }
                        catch (Exception exception) {
                            SendException(exception, false);
                        }
                    });

                    // Starts real-time updates only if the connection is down, so an existing
                    // connection is not reopened.
                    if (!synchronizedService.IsRealTimeConnected) {
                        await synchronizedService.RealTimeManager(User.Preferences.IsRealTime);
                    }
                }

                UpdateNoSignalVehicles();
            }
            catch (Exception exception) {
                SendException(exception, true);
            }
            finally {
                HideProgressDialog();
            }
        }

        public async Task Refresh() {
            await ShowProgressDialog("strLoadingLocation");
            AnalyticsSendEvent(Trace.Info, "RefreshVehicles");
            await LoadVehicleCmd();

            // When a search found nothing but a reload reports no vehicles, the flag is forced
            // back to true. The not-found view then stays in place instead of switching to the
            // empty-account view.
            if (NotFound && !HasVehicles) {
                HasVehicles = true;
            }

            HideProgressDialog();
        }

        public async Task ServiceSuspensionAnalyzer() {
            var showMessage = new ShowMessageModel();

            var stateAccount = await invoiceService.GetBadgeInvoices(User.CountryId, User.Security);
            if (stateAccount != null) {
                var result = await stateAccount.ServiceSuspensionAnalyzer();
                if (result.ShowWarning) {
                    showMessage = await showMessageService.GetShowMessage("suspension", User.Security);
                }

                // The warning shows only when the analyzer asks for it and the "suspension"
                // message is also marked visible. showMessage is an empty model unless it was
                // fetched above.
                ShowWarning = result.ShowWarning ? showMessage.IsVisible : result.ShowWarning;
                WarningText = result.Warning;
            }
        }

        void CallCentralCmd() {
            // Call options exist only for LATAM users. If WhatsApp is offered, the options panel
            // opens instead of a direct call.
            if (User.IsLatam) {
                if (OptionContext.WhatsappVisible) {
                    IsVisibleOptions = true;
                    return;
                }

                OptionContext.UseCallCentralCommand.Execute(null);
            }
        }

        async Task ClearFilterCmd() {
            await ShowProgressDialog();

            try {
                NotFound = false;
                SearchBarContext.ClearFilters();
            }
            catch (Exception e) {
                SendException(e, true);
            }
            finally {
                HideProgressDialog();
            }
        }

        /// <summary>
        /// Every command is gated on the network, and the progress dialog is always hidden in
        /// finally, even after navigation.
        /// </summary>
        async Task ExecuteCommand(CommandModel command, EventModel model) {
            try {
                CommandDto commandDto = null;
                if (command is null) return;

                if (NetworkService.IsNetworkAvailable) {
                    AnalyticsSendEvent(Trace.Info, $"{command.Type}");
                    await ShowProgressDialog();

                    switch (command.Type) {
                        case CommandModel.CommandType.SendMessage:
                            commandDto = new CommandDto(CommandStep.MessageType, model, SourceAction.HomeContent);
                            await NavigationService.NavigateTo<CommandTurnOnViewModel>(commandDto);
                            break;
                        case CommandModel.CommandType.Location:
                            commandDto = new CommandDto(CommandStep.LocationMethod, model, SourceAction.HomeContent);
                            await NavigationService.NavigateTo<CommandLocationViewModel>(commandDto);
                            break;
                        case CommandModel.CommandType.Interrogate:
                            SendInterrogate(model);
                            break;
                        case CommandModel.CommandType.AssignRoute:
                            await NavigationService.NavigateTo<AssignRouteViewModel>(model);
                            break;
                        case CommandModel.CommandType.FinishRoute:
                            await FinishRoute(model);
                            break;
                        case CommandModel.CommandType.RouteHistory:
                            await NavigationService.NavigateTo<RouteHistoryViewModel>(model);
                            break;
                    }
                }
                else {
                    ToastService.ShortAlert(TranslateService.Get("strOffline"));
                }
            }
            catch (Exception e) {
                SendException(e, true);
            }
            finally {
                HideProgressDialog();
            }
        }

        async Task FinishRoute(EventModel model) {
            if (NetworkService.IsNetworkAvailable) {
                AnalyticsSendEvent(Trace.Info, "FinishRoute");
                await ShowProgressDialog("strMessageFinalizingRoute");
                try {
                    // A route is finished only when one exists and has a non-empty state.
                    // Otherwise, nothing is sent and no message is shown.
                    if (model.TrafficRoute is not null && !string.IsNullOrEmpty(model.TrafficRoute.StateRoute)) {
                        var finishRoute = await trafficControlService.FinishRouteToVehicleSelected(model.TrafficRoute);

                        // Only a "Created" status counts as success. Any other status, or a null
                        // response, shows the failure dialog.
                        if (!(finishRoute is null) && finishRoute.StatusCode == "Created") {
                            ToastService.ShortAlert(string.Format(TranslateService.Get("strMessageFinishRoute"),
                                model.ServiceCode));
                            // Reloads the vehicles so the finished route no longer shows on the
                            // list.
                            await LoadVehicleCmd();
                        }
                        else
                            DialogService.ShowDialog(TranslateService.Get("strFailedFinishRoute"), "");
                    }
                }
                catch (Exception exception) {
                    SendException(exception, notify: true);
                }
                finally {
                    HideProgressDialog();
                }
            }
            else
                ToastService.LongAlert(TranslateService.Get("strOffline"));
        }

        async Task GoToDetail(EventModel eventModel) {
            try {
                AnalyticsSendEvent(Trace.InfoDetail, "DetailVehicle");
                if (NetworkService.IsNetworkAvailable) {
                    await ShowProgressDialog();

                    await NavigationService.NavigateTo<VehicleDetailViewModel>(eventModel);
                }
                else
                    ToastService.LongAlert(TranslateService.Get("strOffline"));
            }
            catch (Exception exception) {
                SendException(exception, ExceptionCode.ERROR_NAV_DET_VEHICLE, true);
            }
            finally {
                HideProgressDialog();
            }
        }

        void HideOptionsCmd() {
            IsVisibleOptions = false;
        }

        async Task LoadVehicleCmd() {
            IsBusy = true;
            try {
                await GetVehicles();
            }
            catch (Exception e) {
                SendException(e, false);
            }
            finally {
                IsBusy = false;
            }
        }

        async Task OpenListCmdAsync(EventModel model) {
            try {
                if (NetworkService.IsNetworkAvailable) {
                    await ShowProgressDialog();

                    var commands = await commandService.GetCommandsWithProducts(User.Security, model.TrafficRoute,
                        User.CustomerId,
                        User.CountryId);

                    // A vehicle without a report can only be interrogated, so the command list is
                    // cut down to the entry with the "Interrogate" key.
                    if (model.WithoutReport) commands = commands.Where(x => x.Key == "Interrogate").ToList();

                    // If there are no commands, the option list is hidden and no dialog opens.
                    if (commands.Any() && commands.Count > 0) {
                        VisibleCommands = true;
                        var result = await DialogService.ShowList(model.DisplayName, commands.Select(s => s.Description).ToArray());
                        // An empty result means the list was dismissed. The progress dialog is
                        // hidden here, and the finally block hides it again.
                        if (!string.IsNullOrEmpty(result)) {
                            // The command is matched by its displayed description, so two commands
                            // with the same description always resolve to the first one. If
                            // nothing matches, ExecuteCommand returns at once because command is
                            // null.
                            var next = commands.FirstOrDefault(s => s.Description == result);
                            await ExecuteCommand(next, model);
                        }
                        else {
                            HideProgressDialog();
                        }
                    }
                    else
                        VisibleCommands = false;
                }
                else
                    ToastService.LongAlert(TranslateService.Get("strOffline"));
            }
            catch (Exception exception) {
                SendException(exception, true);
            }
            finally {
                HideProgressDialog();
            }
        }

        async void SelectItemCmd(ItemTappedEventArgs e) {
            // Only vehicles that have a report open the detail view. Taps on any other item are
            // ignored.
            if (e.Item is EventModel {WithReport: true} model) await GoToDetail(model);
        }

        void SendInterrogate(EventModel model) {
            try {
                var user = User;
                // The vehicle is marked as in process before the interrogation is sent, so the
                // list shows it as pending until an update response clears the flag.
                model.InProcess = true;

                synchronizedService.InterrogateService.SendInterrogate(user.Security, model, true, SourceAction.HomeContent);
            }
            catch (Exception e) {
                SendException(e, ExceptionCode.ERROR_INTERROGATE, true);
            }
        }

        void ShowSnackBar(SendCommandDto sendInterrogationDto) {
            if (sendInterrogationDto.IsValid)
                snackBarService.ShowAction($"{sendInterrogationDto.Model.DisplayName} {TranslateService.Get("strLocatedOK")}",
                    sendInterrogationDto.Model.DisplayName,
                    TranslateService.Get("strView"),
                    async serviceCode => { await GoToDetail(VehiclesSource.FirstOrDefault(x => x.ServiceCode == sendInterrogationDto.Model.ServiceCode)); });
            else {
                // .Result blocks the calling thread until GetVehicle finishes. This method is
                // reached from the update event handler and from ValidateInterrogate.
                var vehicle = synchronizedService.GetVehicle(User, sendInterrogationDto.Model.ServiceCode).Result;
                // If the stored position is no newer than the one in the failed response, no fresh
                // fix arrived and an error snack is shown. If the vehicle has reported since then,
                // the locate counts as a success, and the snack uses the stored vehicle's name.
                if (vehicle.Date <= sendInterrogationDto.Model.Date)
                    snackBarService.Show($"{sendInterrogationDto.Model.DisplayName} {TranslateService.Get("strLocatedError")}");
                else {
                    snackBarService.ShowAction($"{vehicle.DisplayName} {TranslateService.Get("strLocatedOK")}",
                        vehicle.DisplayName,
                        TranslateService.Get("strView"),
                        async serviceCode => { await GoToDetail(VehiclesSource.FirstOrDefault(x => x.ServiceCode == vehicle.ServiceCode)); });
                }
            }
        }

        /// <summary>
        /// This is an async void event handler, so every failure has to be caught here. An
        /// exception that escaped would not be observed by the caller.
        /// </summary>
        async void SynchronizedService_OnEventUpdate(object sender, EventUpdate e) {
            try {
                // A valid response goes straight to the success snack. An invalid one first goes
                // through the satellite retry flow.
                if (e.CommandResponse.IsValid)
                    ShowSnackBar(e.CommandResponse);
                else
                    await ValidateInterrogate(e.CommandResponse);
            }
            catch (Exception exception) {
                SendException(exception, true);
            }
        }

        void UpdateModelInProcess(string serviceCode, bool inProcess) {
            var model = VehiclesSource?.FirstOrDefault(s => s.ServiceCode == serviceCode);
            if (model is not null) {
                model.InProcess = inProcess;
            }
        }

        async Task ValidateInterrogate(SendCommandDto sendInterrogationDto) {
            // Waits one second before asking the user to retry over satellite or before showing
            // the result snack.
            await Task.Delay(1000);
            var acceptSatellital = false;

            // Only satellite results offer a retry. For any other failed result, acceptSatellital
            // stays false and the failure snack below is shown.
            if (sendInterrogationDto.CommandResult.IsSatellital) {
                // The first placeholder is filled with the remaining interrogation count and the
                // second with the fixed value 30.
                var prosecute = string.Format(TranslateService.Get("strMessageReintentSatellite"),
                    sendInterrogationDto.CommandResult.InterrogationsAvailable, 30);
                // The retry is sent only if the user confirms and at least one interrogation is
                // left. If the user confirms with a count of zero, it takes the else branch and
                // the vehicle is marked as no longer in process.
                if (await DialogService.ShowConfirm(prosecute,
                        TranslateService.Get("strTitleMessageReintentSatellite"), "Yes",
                        "No") && sendInterrogationDto.CommandResult.InterrogationsAvailable > 0) {
                    acceptSatellital = true;
                    UpdateModelInProcess(sendInterrogationDto.Model.ServiceCode, true);
                    // The third argument is false here, while the first interrogation from
                    // SendInterrogate passes true.
                    synchronizedService.InterrogateService.SendInterrogate(User.Security, sendInterrogationDto.Model,
                        false, SourceAction.HomeContent);
                }
                else UpdateModelInProcess(sendInterrogationDto.Model.ServiceCode, false);
            }

            // After a satellite retry is sent, no snack is shown yet, because the retry's own
            // result will raise OnEventUpdate again.
            if (!acceptSatellital) ShowSnackBar(sendInterrogationDto);
        }

        #region Safety Route

        public ICommand ActiveSaveModeCommand => new RelayCommandAsync(ActiveSaveModeCmd);

        public async Task ActiveSaveModeCmd() {
            try {
                AnalyticsSendEvent(Trace.InfoDetail, "SafetyRoute");

                var animation = new ScaleAnimation() {
                    PositionIn = MoveAnimationOptions.Right,
                    PositionOut = MoveAnimationOptions.Left
                };
                var popup = new SafetyRouteValidationPopupView(){Animation = animation};
                await PopupNavigation.Instance.PushAsync(popup);
            }
            catch (Exception e) {
                SendException(e, notify: true);
            }
        }

        void OnRouteDeactivated(SafetyRouteModel e) {
            // Creates an empty list if none has loaded yet, so the lookup below cannot fail on
            // null.
            VehiclesSource ??= new ObservableCollection<EventModel>();
            var listed = VehiclesSource.FirstOrDefault(p => p.ServiceCode == e.PhysicalId);
            if (listed != null) listed.SafetyRoute.ActiveService = false;
            // First throws if the service's vehicle cache has no vehicle with this PhysicalId,
            // unlike the visible list, where a missing vehicle is skipped.
            synchronizedService.Vehicles.First(p => p.ServiceCode == e.PhysicalId).SafetyRoute.ActiveService = false;
        }

        void OnRouteActivated(SafetyRouteModel e) {
            VehiclesSource ??= new ObservableCollection<EventModel>();
            // One clone is shared by the visible entry and the cached vehicle, so both refer to
            // the same object and not to the message payload.
            var clone = e.Clone();
            var listed = VehiclesSource.FirstOrDefault(p => p.ServiceCode == e.PhysicalId);
            if (listed != null) listed.SafetyRoute = clone;
            // First throws if the service's vehicle cache has no vehicle with this PhysicalId.
            synchronizedService.Vehicles.First(p => p.ServiceCode == e.PhysicalId).SafetyRoute = clone;
        }
        #endregion

        /// <summary>
        /// Actualiza la lista de vehículos si no hay señal.
        /// </summary>
        private void UpdateNoSignalVehicles() {
            // Device.StartTimer keeps firing every 30 minutes for as long as the callback returns
            // true, which it always does. Only the first call registers the timer, so later calls
            // to OnAppearing do not add another one.
            if (noSignalTimerStarted) return;
            noSignalTimerStarted = true;
            Device.StartTimer(TimeSpan.FromMinutes(30), () => {
                // The timer callback runs on the UI thread. StartNew moves the reload off it, and
                // the callback returns true without awaiting the reload. Because StartNew is given
                // an async lambda, it returns a Task<Task>, so an exception in GetVehicles never
                // reaches this code.
                Task.Factory.StartNew(async () => {
                    IsBusy = false;
                    await GetVehicles();
                });

                return true;
            });
        }
    }
}
