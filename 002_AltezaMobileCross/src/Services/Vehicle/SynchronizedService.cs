using Autofac;
using Alteza.Mobile.Cross.Facade;
using Alteza.Mobile.Infrastructure.Helpers;
using Alteza.Mobile.Cross.Providers.Network;
using Alteza.Mobile.Cross.Providers.Phone;
using Alteza.Mobile.Cross.Resources;
using Alteza.Mobile.Cross.Services.SafetyRoute;
using Alteza.Mobile.Cross.Services.Tracing;
using Alteza.Mobile.Cross.Services.Vehicle;
using Alteza.Mobile.Cross.ViewModels.Base;
using Alteza.Mobile.Cross.ViewModels.Interfaces;
using Alteza.Mobile.Model.Base;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.Vehicle;
using Alteza.Mobile.Model.Login;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Alteza.Mobile.Cross.Enum;

namespace Alteza.Mobile.Cross.Services.Vehicle
{
    /// <summary>
    /// Keeps the shared vehicle list and the filtered view list (syncEvent.VehiclesSource) in step
    /// with real-time location updates and interrogation replies. Init must run before events
    /// arrive, since handlers read sourceAction and syncEvent.
    /// </summary>
    public class SynchronizedService : NotifyPropertyChange, ISynchronizedService
    {

        #region [Members]

        private readonly INetworkService networkService;
        private readonly ITraceService traceService;
        private SourceAction sourceAction;
        private ISyncEvent syncEvent;
        private ObservableCollection<EventModel> vehicles;
        private readonly ISafetyRouteService safetyRouteService;
        private string viewName;
        private bool isRealTimeChecking;
        #endregion

        #region [Events]

        public event EventHandler<EventUpdate> OnEventUpdate;

        public event EventHandler<EventModel> OnLocationUpdate;

        public event EventHandler<EventModel> OnVehicleSelectedFromList;

        #endregion

        #region [Constructors]

        public SynchronizedService(IInterrogateFacade interrogateFacade, IRealTimeService realTimeService, ILocationService locationService, ITraceService traceService, ISafetyRouteService safetyRouteService)
        {
            networkService = Startup.Resolve<INetworkService>();
            PhoneService = Startup.Resolve<IPhoneService>();
            this.safetyRouteService = safetyRouteService;
            this.traceService = traceService;
            InterrogateService = interrogateFacade;
            RealTimeService = realTimeService;
            LocationService = locationService; CommandReceived = new List<CommandSource>();

            // Subscriptions are made here and never removed, so this instance stays referenced by
            // the facades for as long as they live.
            InterrogateService.OnResponseInterrogation += InterrogateFacade_OnResponseInterrogation;

            InterrogateService.OnReceiveCommand += InterrogateService_OnReceiveCommand;

            RealTimeService.OnLocationUpdate += RealTimeService_OnLocationUpdate;
        }

        #endregion

        #region [Properties]

        public List<CommandSource> CommandReceived { get; }

        public IInterrogateFacade InterrogateService { get; }

        public ILocationService LocationService { get; }

        public IPhoneService PhoneService { get; }

        public UserModel User
        {
            get => SharedData.User;
            set
            {
                SharedData.User = value;
            }
        }

        /// <summary>
        /// The cached list is replaced by SharedData.Vehicles whenever the counts differ, so
        /// another writer to SharedData that changes the count wins on the next read; equal counts
        /// keep the local reference.
        /// </summary>
        public ObservableCollection<EventModel> Vehicles
        {
            get
            {
                if (vehicles == null || vehicles.Count != SharedData.Vehicles.Count)
                {
                    vehicles = SharedData.Vehicles;
                }
                return vehicles;
            }
            set
            {
                SetPropertyValue(ref vehicles, value);
                // The setter writes both the local field, raising PropertyChanged, and SharedData,
                // so other views see the same collection instance.
                SharedData.Vehicles = value;
            }
        }

        private IRealTimeService RealTimeService { get; }

        public bool IsRealTimeConnected { get => RealTimeService.IsConnected; }

        #endregion

        #region Methods

        #region [Public]


        /// <summary>
        /// Falls back to the cache when offline. Requires Init with an ISyncEvent first, because
        /// syncEvent is dereferenced whenever vehicles exist. Returns true only if the filtered
        /// view list ends up non-empty; with no vehicles it reports whatever view list was already
        /// there.
        /// </summary>
        public async Task<bool> GetVehicles(UserModel userModel)
        {
            if (networkService.IsNetworkAvailable)
            {
                Vehicles = await LocationService.GetVehiclesWithInfo(userModel);
            }
            else
            {
                Vehicles = await LocationService.GetVehiclesFromCache();
            }
            if (Vehicles.Any())
            {
                // Enrichment is started without being awaited, so it may still be changing the
                // vehicles while filters are applied.
                EnrichVehicles();
                if(syncEvent.Filter != null && syncEvent.Filter.IsSelectedFilters)
                {
                    await ApplyFilters(syncEvent.Filter);
                }
                else
                {
                    // With no active filter the view list is a JSON deep copy, so later updates
                    // must be applied to both lists separately (see UpdateSource calls).
                    syncEvent.VehiclesSource = Vehicles.CloneJson();
                }
            }
            return syncEvent.VehiclesSource != null && syncEvent.VehiclesSource.Any();
        }

        public async Task<EventModel> GetVehicle(UserModel userModel, string serviceCode)
        {
            var response = new EventModel();
            if (networkService.IsNetworkAvailable)
            {
                response = await LocationService.GetLastEvent(userModel.Security, serviceCode);
            }
            else
            {
                var result = await LocationService.GetVehiclesFromCache();
                response = result.FirstOrDefault(x => x.ServiceCode == serviceCode);
            }
            return response;
        }


        /// <summary>
        /// Overload for views that show a filtered list; the other overload leaves any earlier
        /// syncEvent in place.
        /// </summary>
        public void Init(SourceAction sourceAction, ISyncEvent syncEvent, string viewName)
        {
            this.syncEvent = syncEvent;
            this.sourceAction = sourceAction;
            this.viewName = viewName;
        }

        public void Init(SourceAction sourceAction, string viewName)
        {
            this.sourceAction = sourceAction;
            this.viewName = viewName;
        }

        public async Task RealTimeManager(bool realTimeEnable)
        {
            if (realTimeEnable)
            {
                await ManagerRealTime(RealTime.Register);
            }
            else
            {
                await ManagerRealTime(RealTime.Disconnect);
            }
        }

        public void SetVehicleSelected(EventModel vehicle)
        {
            OnVehicleSelectedFromList?.Invoke(this, vehicle);
        }

        #endregion

        #region [Private]


        private async Task ApplyFilters(FilterDto filter)
        {
            syncEvent.VehiclesSource = await Services.Vehicle.LocationService.ApplyFilters(filter, Vehicles);
            syncEvent.NotFound = !syncEvent.VehiclesSource.Any();
        }

        /// <summary>
        /// Only vehicles that newly pass the filter and are absent from the view list are added;
        /// this also clears NotFound. Vehicles that stop matching are not removed.
        /// </summary>
        private async Task ApplyFilters(ISyncEvent syncEvents, EventModel eventBase, EventModel eventSource)
        {
            try
            {
                if (syncEvent.VehiclesSource != null && syncEvent.Filter != null && syncEvent.Filter.IsSelectedFilters)
                {
                    if (await Services.Vehicle.LocationService.SuccesfulFilter(syncEvent.Filter, eventBase))
                    {
                        if (eventSource == null)
                        {
                            syncEvent.VehiclesSource.Add(eventBase);
                            syncEvent.NotFound = false;
                        }
                    }
                    else
                    {
                        if(eventBase !=null)
                        {
                            var currentVehicle = syncEvent.VehiclesSource.Any(s => s.ServiceCode == eventBase.ServiceCode);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SendException(ex,true);
            }
        }

        /// <summary>
        /// async void handler: exceptions are caught here because they could not reach the raiser.
        /// Also called directly for real-time updates that answer a pending command.
        /// </summary>
        private async void InterrogateFacade_OnResponseInterrogation(object sender, SendCommandDto e)
        {
            try
            {
                if (e.IsValid)
                {
                    OnLocationUpdate?.Invoke(this, e.Model);
                }
                var ev = await ProcessComandResult(e);
                // A pending command only matches when the reply's source equals the current view's
                // source, so replies for another view leave the command pending.
                var command = CommandReceived.FirstOrDefault(s => s.ServiceCode == e.Model.ServiceCode && e.Source == sourceAction);

                switch (sourceAction)
                {
                    case SourceAction.Safety:
                    case SourceAction.Events:
                    case SourceAction.Home:
                    case SourceAction.NotClassified:
                        {
                            if (command != null)
                            {

                                // Cancelling the command's token stops whatever waits on it before
                                // the entry is dropped and the update is raised.
                                if (command.CancellationTokenSource != null && !command.CancellationTokenSource.IsCancellationRequested)
                                {
                                    command.CancellationTokenSource.Cancel();
                                }
                                CommandReceived.Remove(command);
                            }
                            // The Safety view is told of every reply; the others only of a reply
                            // to their pending command.
                            if (command != null || sourceAction == SourceAction.Safety)
                            {
                                OnEventUpdate?.Invoke(sender, ev);
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                SendException(ex,true);
            }
        }

        /// <summary>
        /// At most one pending command per service code; a second command for the same vehicle is
        /// ignored while the first is pending.
        /// </summary>
        private void InterrogateService_OnReceiveCommand(object sender, CommandSource e)
        {
            var exists = CommandReceived.Any(s => s.ServiceCode == e.ServiceCode);
            if (!exists)
            {
                CommandReceived.Add(e);
            }
        }

        /// <summary>
        /// The work is queued to the main thread and not awaited, so the returned task completes
        /// before connect or disconnect finishes and their errors are only traced.
        /// </summary>
        private Task ManagerRealTime(RealTime real)
        {
            try
            {
                switch (real)
                {
                    case RealTime.Disconnect:
                        if (RealTimeService.IsConnected)
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                try
                                {
                                    await RealTimeService.Disconnect();
                                }
                                catch(Exception ex)
                                {
                                    SendException(ex,false);
                                }
                            });
                        }
                        break;
                    case RealTime.Register:
                        if (!RealTimeService.IsConnected)
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                try
                                {
                                    if (await ValidateConnect())
                                    {
                                        // Registers every vehicle in the full list, not only the
                                        // filtered ones.
                                        var events = Vehicles.Select(x => x.ServiceCode);
                                        await RealTimeService.Register(events);
                                        // Starts the reconnect watchdog only after a successful
                                        // registration.
                                        CheckRealTime();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    SendException(ex,false);
                                }
                            });
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                SendException(ex,true);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// The update is first applied to the full list, then to the view list, then filters decide
        /// whether the vehicle joins the view list.
        /// </summary>
        private async Task<EventUpdate> ProcessComandResult(SendCommandDto e)
        {
            var eventUpdate = new EventUpdate { CommandResponse = e, Event = e.Model, EventSource = Cross.Enum.EventSource.Interrogation };
            var eventBase = await UpdateSource(e.Model, Vehicles);
            if (syncEvent != null)
            {
                var eventSync = await UpdateSource(e.Model, syncEvent.VehiclesSource);

                await ApplyFilters(syncEvent, eventBase, eventSync);
            }

            return eventUpdate;
        }

        private void ProcessInterrogation(CommandSource command, EventModel e)
        {
            var comm = new SendCommandDto
            {
                IsValid = true,
                Model = e,
                CommandResult = new CommandResultModel(),
                IsRealTime = true,
                Source = command.Source
            };

            InterrogateFacade_OnResponseInterrogation(this, comm);
        }

        /// <summary>
        /// A location for a vehicle with a pending command is handled as that command's reply in
        /// Events, Safety and NotClassified views; other views always receive it as a plain
        /// location update.
        /// </summary>
        private async void RealTimeService_OnLocationUpdate(object sender, EventModel e)
        {
            try
            {
                var isCommand = CommandReceived.Any(s => s.ServiceCode == e.ServiceCode);

                switch (sourceAction)
                {
                    case SourceAction.Events:
                    case SourceAction.Safety:
                        await SyncEvents(sender, e, isCommand);

                        break;
                    case SourceAction.NotClassified:

                        if (isCommand)
                        {
                            var command = CommandReceived.FirstOrDefault(s => s.ServiceCode == e.ServiceCode);
                            ProcessInterrogation(command, e);
                        }
                        else
                        {
                            OnLocationUpdate?.Invoke(this, e);
                        }
                        break;
                    default:
                        OnLocationUpdate?.Invoke(this, e);
                        break;
                }
            }
            catch (Exception ex)
            {
                SendException(ex,true);
            }
        }

        private void RefreshEvent(EventModel eventSource, EventModel eventUpdate)
        {
            if (eventUpdate != null && eventSource != null)
            {
                eventSource.Address = eventUpdate.Address;
                eventSource.AddressTown = eventUpdate.AddressTown;
                eventSource.Date = eventUpdate.Date;
                // Town is appended after a comma only when present, e.g. "Main St" and
                // "Springfield" give "Main St, Springfield".
                eventSource.FullAddress = string.IsNullOrEmpty(eventUpdate.AddressTown)
                                              ? eventUpdate.Address
                                              : eventUpdate.Address + ", " + eventUpdate.AddressTown;
                eventSource.Ignition = eventUpdate.Ignition;
                // Any applied update ends the in-process state of the vehicle.
                eventSource.InProcess = false;
                eventSource.Latitude = eventUpdate.Latitude;
                eventSource.BatteryLevel = eventUpdate.BatteryLevel;
                eventSource.Longitude = eventUpdate.Longitude;
                eventSource.MinStopped = eventUpdate.MinStopped;
                eventSource.Speed = eventUpdate.Speed;
                eventSource.State = eventUpdate.State;
                eventSource.Temperature = eventUpdate.Temperature;
                eventSource.WayDirection = eventUpdate.WayDirection;
                eventSource.ReportStatus = eventUpdate.ReportStatus;
            }
        }

        private void SendException(Exception ex, bool notify = true)
        {
            if (User != null)
            {
                traceService.SendException(ex, User.Security.UserName, viewName, PhoneService);
            }
            else
            {
                traceService.SendException(ex, "", viewName, PhoneService);
            }
        }

        private async Task SyncEvents(object sender, EventModel e, bool interrogation)
        {
            if (syncEvent != null)
            {
                if (interrogation)
                {
                    var command = CommandReceived.FirstOrDefault(s => s.ServiceCode == e.ServiceCode);
                    ProcessInterrogation(command, e);
                }
                else
                {
                    var eventBase = await UpdateSource(e, Vehicles);
                    var eventSource = await UpdateSource(e, syncEvent.VehiclesSource);

                    await ApplyFilters(syncEvent, eventBase, eventSource);
                    OnLocationUpdate?.Invoke(this, e);
                }
            }
        }

        /// <summary>
        /// Applies the update only when it is newer or the in-process flag differs, so older
        /// out-of-order events do not overwrite newer data. Returns the matched item, or null when
        /// absent or the list is null.
        /// </summary>
        private Task<EventModel> UpdateSource(EventModel eventUpdate, ObservableCollection<EventModel> vehicles)
        {
            var source = vehicles?.FirstOrDefault(s=> s.ServiceCode == eventUpdate.ServiceCode);
            if (source != null)
            {
                var validDate = (eventUpdate.Date > source.Date);
                if (validDate || eventUpdate.InProcess != source.InProcess)
                {
                    RefreshEvent(source, eventUpdate);
                }
            }
            return Task.FromResult(source);
        }

        /// <summary>
        /// Connection errors are traced and reported as false via IsConnected rather than thrown.
        /// </summary>
        private async Task<bool> ValidateConnect()
        {
            try
            {
                await RealTimeService.Connect();
            }
            catch(Exception ex)
            {
                SendException(ex,false);
            }
            return RealTimeService.IsConnected;

        }

        private void CheckRealTime()
        {
            if (isRealTimeChecking)
            {
                return;
            }
            isRealTimeChecking = true;
            // Checks every 60 seconds; returning false stops the timer, so it repeats only while
            // the user's real-time preference is on and tries to re-register when disconnected.
            Device.StartTimer(new TimeSpan(0, 0, 60), () =>
            {
                if (User != null && User.Preferences != null && User.Preferences.IsRealTime)
                {
                    Task.Factory.StartNew(async () =>
                    {
                        if (!IsRealTimeConnected)
                        {
                            await RealTimeManager(User.Preferences.IsRealTime);
                        }
                    });
                    return true;
                }
                isRealTimeChecking = false;
                return false;
            });
        }

        private void EnrichVehicles()
        {
            var currentVehicles = Vehicles;
            // The result is discarded; failures inside enrichment are not observed here.
            _ = safetyRouteService.EnrichVehicles(User, in currentVehicles, User.CustomerId).ConfigureAwait(false);
        }

        #endregion

        #endregion
    }
}
