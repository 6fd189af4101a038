#pragma warning disable CA1416
using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Controls.ViewModels;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Infrastructure.Helpers;
using Alteza.Mobile.Cross.Services.Security;
using Alteza.Mobile.Cross.Services.Vehicle;
using Alteza.Mobile.Cross.ViewModels.Interfaces;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Enumerations;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.ViewModels
{
    public class MapLocationViewModel : ViewModelBase, IHomeContent, ISyncEvent, IResultSearch, IMapEventPin
    {
        #region Private

        private ObservableCollection<Model.Vehicle.EventModel> vehiclesSource;
        private readonly ISynchronizedService synchronizedService;
        private FilterDto filter;
        private bool notFound;
        private System.Diagnostics.Stopwatch realTimeStopwatch;
        private bool realTimeTimerStarted;

        #endregion Private

        #region Properties

        /// <summary>
        /// Each read of this property returns a new command instance.
        /// </summary>
        public ICommand ClearFilterCommand => new RelayCommandAsync(ClearFilterCmd);

        #endregion Properties

        #region View model properties

        public Model.Dto.FilterDto Filter
        {
            get { return filter; }
            set
            {
                SetPropertyValue(ref filter, value, nameof(Filter));
            }
        }

        public MapLocationViewModel MapLocation { get; }
        public MapViewModel MapView { get; }

        public bool NotFound
        {
            get { return notFound; }
            set
            {
                SetPropertyValue(ref notFound, value, nameof(NotFound));
            }
        }

        public Controls.ViewModels.SearchBarViewModel SearchBarContext { get; set; }

        public ObservableCollection<Model.Vehicle.EventModel> VehiclesSource
        {
            get { return vehiclesSource; }
            set
            {
                SetPropertyValue(ref vehiclesSource, value, nameof(VehiclesSource));
            }
        }

        #endregion View model properties

        #region Constructors

        public MapLocationViewModel(ISynchronizedService synchronizedService)
        {
            // MapView and SearchBarContext come from the container, not the constructor.
            // SearchBarContext.Source is set to this view model so the search bar reports its
            // results here.
            MapView = Startup.Resolve<MapViewModel>();
            MapView.OnRefresh += MapView_OnRefresh;
            SearchBarContext = Startup.Resolve<SearchBarViewModel>();
            SearchBarContext.Source = this;
            this.synchronizedService = synchronizedService;
            this.synchronizedService.OnEventUpdate += SynchronizedService_OnEventUpdate;
            this.synchronizedService.OnLocationUpdate += SynchronizedService_OnLocationUpdate;
            // The synchronized service is told which screen it feeds. The update handlers above
            // are attached before Init, so they are in place for any event Init raises.
            this.synchronizedService.Init(SourceAction.Location, this, ViewName);
            realTimeStopwatch = new System.Diagnostics.Stopwatch();
        }

        #endregion Constructors

        #region Methods - ViewModel

        public async Task ApplyFilters()
        {
            if (NetworkService.IsNetworkAvailable)
            {
                try
                {
                    this.VehiclesSource = await LocationService.ApplyFilters(Filter, this.synchronizedService.Vehicles);
                    // NotFound is true only when the filtered list is empty.
                    NotFound = !this.VehiclesSource.Any();
                    var publish = new MapDto(ActionMap.None, VehiclesSource.ToList(), Permission: Model.Enumerations.PermissionMap.CanTrackVehicles);
                    await MapView.Initialize(publish);
                }
                catch (Exception ex)
                {
                    SendException(ex);                    
                }
            }
            else
            {
                ToastService.ShortAlert(TranslateService.Get("strOffline"));
            }

        }

        public bool HasPermissionView()
        {
            return Startup.Resolve<ISecurityService>().HasPermissions(this, User.Security, User.CountryId);
        }

        public async override Task Initialize(object navigationData)
        {
            // A FilterDto means filters were picked, so the list is rebuilt from them. Any other
            // value, such as a MapDto, is passed straight to the map.
            if (navigationData is FilterDto)
            {
                await ApplyFilters();
            }
            else
            {
                await MapView.Initialize(navigationData);
            }
        }

        public async Task OnAppearing()
        {
            try
            {
                // A stored filter with selections is reapplied on return to the screen. Otherwise
                // the full unfiltered list is shown.
                if (Filter != null && Filter.IsSelectedFilters)
                    await ApplyFilters();
                else
                {
                    NotFound = false;
                    // The shared vehicle list is copied here, so edits to VehiclesSource do not
                    // change synchronizedService.Vehicles.
                    this.VehiclesSource = this.synchronizedService.Vehicles.CloneJson();
                    await Initialize(new MapDto(ActionMap.None, VehiclesSource.ToList(), Permission: Model.Enumerations.PermissionMap.CanTrackVehicles));
                }

                // The timer is started before the stopwatch. The first tick then comes 30 seconds
                // later, after the stopwatch has begun timing.
                CheckRealTime();
                realTimeStopwatch.Start();
            }
            catch (Exception ex)
            {
                SendException(ex);
            }
        }

        public async Task Refresh()
        {
            if (NetworkService.IsNetworkAvailable)
            {
                await ShowProgressDialog("strLoadingLocation");
                try
                {
                    await LoadVehicles();
                }
                catch (Exception ex)
                {
                    SendException(ex);
                }
                finally
                {
                    HideProgressDialog();
                }
            }
            else
            {
                ToastService.ShortAlert(TranslateService.Get("strOffline"));
            }
        }

        public async Task PinClicked(string label)
        {
            try
            {
                if (NetworkService.IsNetworkAvailable)
                {
                    AnalyticsSendEvent(Trace.NavigateToPage, "PinClicked");
                    // The progress dialog is hidden in the finally block, even when navigation
                    // throws or the device is offline.
                    await ShowProgressDialog(TimeSpan.FromMilliseconds(1500));
                    // Pins are matched by DisplayName, so the first vehicle with that name wins.
                    // When none matches, eventModel is null and is still passed to navigation.
                    var eventModel = VehiclesSource.FirstOrDefault(s => s.DisplayName == label);
                    await NavigationService.NavigateTo<VehicleDetailViewModel>(eventModel);
                }
                else
                {
                    ToastService.ShortAlert(TranslateService.Get("strOffline"));
                }
            }
            finally
            {
                HideProgressDialog();
            }
        }

        #endregion Methods - ViewModel

        #region Methods events

        private async Task ClearFilterCmd()
        {
            await ShowProgressDialog();
            try
            {
                NotFound = false;
                SearchBarContext.ClearFilters();
            }
            catch (Exception ex)
            {
                SendException(ex);
            }
            finally
            {
                HideProgressDialog();
            }
        }

        private async Task LoadVehicles()
        {
            // The shared vehicle list is refetched before the filter is applied, so the map
            // reflects the server and not the last copy.
            await synchronizedService.GetVehicles(User);
            VehiclesSource = await LocationService.ApplyFilters(Filter, this.synchronizedService.Vehicles);
            NotFound = !this.VehiclesSource.Any();
            var publish = new MapDto(ActionMap.None, VehiclesSource.ToList(), Permission: Model.Enumerations.PermissionMap.CanTrackVehicles);
            await MapView.Initialize(publish);

        }

        private void CheckRealTime()
        {
            // The tick handler runs every 30 seconds for as long as it returns true. It always
            // returns true, so the repeating timer is started only once per view model.
            if (realTimeTimerStarted)
                return;
            realTimeTimerStarted = true;
            Device.StartTimer(new TimeSpan(0, 0, 30), () =>
            {
                if (User != null && User.Preferences.IsRealTime)
                {
                    // The reload is queued on the main thread, so the callback returns at once.
                    // Exceptions from the reload are reported.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            // The reload only runs when no location update has restarted the stopwatch
                            // for over 30 seconds. While updates keep arriving, the pins move from
                            // those updates alone.
                            if (realTimeStopwatch.ElapsedMilliseconds > 30000)
                                await LoadVehicles();
                        }
                        catch (Exception ex)
                        {
                            SendException(ex);
                        }
                    });
                }

                return true;
            });
        }

        private async void MapView_OnRefresh(object sender, EventArgs e)
        {
            try
            {
                await ShowProgressDialog();
                await ApplyFilters();
            }
            catch (Exception ex)
            {
                SendException(ex);
                // The refresh error is shown to the user only on this path. The other handlers
                // only report the exception.
                await DialogService.ShowDialogOptions(TranslateService.Get("strNotLocationVehicles"));
            }
            finally
            {
                HideProgressDialog();
            }


        }
        private async void SynchronizedService_OnEventUpdate(object sender, Services.Vehicle.EventUpdate e)
        {
            try
            {
                await Initialize(new MapDto(ActionMap.UpdateItem, e.Event));
            }
            catch (Exception ex)
            {
                SendException(ex);
            }
        }
        private async void SynchronizedService_OnLocationUpdate(object sender, Model.Vehicle.EventModel e)
        {
            // Every live location resets the idle window that CheckRealTime measures.
            realTimeStopwatch.Restart();
            await MapView.Initialize(new MapDto(ActionMap.UpdateItem, e));

            // The map is re-centred only when exactly one vehicle is listed. Vehicles whose
            // ReportStatus is "NoReport" are left out of the coordinate lists, so a single
            // non-reporting vehicle passes empty lists.
            if (vehiclesSource != null && vehiclesSource.Count == 1)
            {
                var reported = vehiclesSource.Where(x => x.ReportStatus != "NoReport");
                MapView.CenterToRegion(reported.Select(x => x.Latitude).ToList(), reported.Select(x => x.Longitude).ToList());
            }
        }
        #endregion Methods events
    }
}
