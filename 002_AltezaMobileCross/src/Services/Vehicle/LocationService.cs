using System;
using Alteza.Mobile.Infrastructure.Repositories.SafetyRoute;
using Alteza.Mobile.Cross.Providers.Phone;
using Alteza.Mobile.Cross.Cache;
using Alteza.Mobile.Cross.Services.Tracing;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Vehicle;
using System.Threading.Tasks;
using Xamarin.Forms.GoogleMaps;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alteza.Mobile.Infrastructure.Repositories.Location;
using Alteza.Mobile.Infrastructure.Repositories.Fuel;
using Alteza.Mobile.Infrastructure.Repositories.TrafficControl;
using Alteza.Mobile.Model.Dto;

namespace Alteza.Mobile.Cross.Services.Vehicle
{
    /// <summary>
    /// Loads vehicles, groups and states, and caches the lists under fixed keys. Groups last 30
    /// minutes, states and vehicles one day.
    /// </summary>
    public class LocationService : ILocationService
    {
        readonly ILocationRepository locationRepository;
        readonly IFuelRepository fuelRepository;
        readonly ITrafficControlRepository trafficControlRepository;
        readonly ISafetyRouteRepository safetyRouteRoutepository;
        readonly ICacheService cacheService;
        readonly ITraceService traceService;
        internal IPhoneService PhoneService { get; }

        const string GROUPS = "UserGroups";
        const string STATES = "VehicleStates";
        const string VEHICLES = "VEHICLES";

        public LocationService(
            ILocationRepository locationRepository,
            IFuelRepository fuelRepository,
            ITrafficControlRepository trafficControlRepository,
            ICacheService cacheService,
            ISafetyRouteRepository safetyRouteRoutepository,
            ITraceService traceService
            )
        {
            this.locationRepository = locationRepository;
            this.fuelRepository = fuelRepository;
            this.trafficControlRepository = trafficControlRepository;
            this.cacheService = cacheService;
            this.safetyRouteRoutepository = safetyRouteRoutepository;
            this.traceService = traceService;
            this.PhoneService = Startup.Resolve<IPhoneService>();
        }

        /// <summary>
        /// Any failure of the location lookup is turned into a TimeoutException, and the original
        /// exception is not kept.
        /// </summary>
        public async Task<Position> GetCurrentLocation()
        {
            Position position;

            try
            {
                position = await locationRepository.GetCurrentLocation();
            }
            catch
            {
                throw new System.TimeoutException("Display error as we have timed out or can't get location.");
            }

            return position;
        }

        public async Task<ObservableCollection<GroupModel>> GetGroups(SecurityModel security, int customerId)
        {
            List<GroupModel> groups = new List<GroupModel>();

            // On a cache hit, the cached list already starts with the "all groups" entry, so the
            // entry is not inserted twice.
            if (cacheService.Exists(GROUPS))
            {
                groups = cacheService.Get<List<GroupModel>>(GROUPS);
            }
            else
            {
                // Both branches make the same call, so admins and other users currently get the
                // same groups.
                if (security.Roles.Any(s => s.ToLower() == "admin"))
                {
                    groups = await locationRepository.GetUserGroups(security, security.UserName);
                }
                else
                {
                    groups = await locationRepository.GetUserGroups(security, security.UserName);
                }

                if (groups != null)
                {
                    // The "all groups" entry is always at index 0. Its Name is a translation key,
                    // not a display text.
                    groups.Insert(0, new GroupModel() { IsChecked = true, Name = "strAllGroups", SelectAll = true });
                    cacheService.AddItem(GROUPS, groups, TimeSpan.FromMinutes(30));
                }

                // A null result is not cached, and an empty collection is returned for it.
            }


            return new ObservableCollection<GroupModel>(groups ?? new List<GroupModel>());
        }

        public async Task<EventModel> GetLastEvent(SecurityModel security, string serviceCode)
        {
            return await locationRepository.GetLastEvent(security, serviceCode);
        }

        public async Task<ObservableCollection<EventModel>> GetVehicles(SecurityModel security)
        {
            return new ObservableCollection<EventModel>(await locationRepository.GetEventVehicles(security, security.UserName));
        }

        public List<EventModel> GetVehiclesFilter(List<EventModel> vehicles, string filter)
        {
            // The match is a case-insensitive substring match on ServiceCode. An empty filter
            // returns every vehicle.
            return vehicles.Where(x => x.ServiceCode.ToLower().Contains(filter.ToLower())).ToList();
        }

        /// <summary>
        /// Returns an empty collection when nothing is cached, sorted by ServiceCode otherwise. It
        /// never calls the repository.
        /// </summary>
        public Task<ObservableCollection<EventModel>> GetVehiclesFromCache()
        {
            List<EventModel> vehiclesCached = null;

            if (cacheService.Exists(VEHICLES))
            {
                vehiclesCached = cacheService.Get<List<EventModel>>(VEHICLES);
            }

            if (vehiclesCached == null)
            {
                vehiclesCached = new List<EventModel>();
            }
            else
            {
                vehiclesCached = vehiclesCached.OrderBy(x => x.ServiceCode).ToList();
            }

            return Task.FromResult(new ObservableCollection<EventModel>(vehiclesCached));
        }

        /// <summary>
        /// Filters are combined with AND, and a null filter returns everything. A group or state
        /// list that is non-null but empty matches nothing.
        /// </summary>
        public static Task<ObservableCollection<EventModel>> ApplyFilters(FilterDto filter,
            IEnumerable<EventModel> events)
        {
            if (filter != null)
            {
                if (!string.IsNullOrEmpty(filter.SearchText))
                {
                    events = events.Where(s => s.DisplayName.ToLower().Contains(filter.SearchText.ToLower()));
                }

                if (filter.SelectedGroups != null)
                {
                    events = events.Where((s) => filter.SelectedGroups.Any(f =>
                            f.ServiceCodes.Contains(s.ServiceCode)));
                }

                if (filter.SelectedStates != null)
                {
                    events = events.Where((s) => filter.SelectedStates.Any(f =>
                        f.State == s.State));
                }
            }

            return Task.FromResult(new ObservableCollection<EventModel>(events));
        }

        /// <summary>
        /// The same rules as ApplyFilters for a single event, stopping at the first test that
        /// fails. Unlike ApplyFilters, a null filter is not handled here.
        /// </summary>
        public static Task<bool> SuccesfulFilter(FilterDto filter,EventModel eventModel)
        {
            var response = true;

            if (!string.IsNullOrEmpty(filter.SearchText))
            {
                response = eventModel.DisplayName.ToLower().Contains(filter.SearchText.ToLower());
            }

            if (response && filter.SelectedGroups != null)
            {
                response = filter.SelectedGroups.Any(f =>
                                   f.ServiceCodes.Contains(eventModel.ServiceCode));
            }

            if (response && filter.SelectedStates != null)
            {
                response = filter.SelectedStates.Any(f =>
                    f.State == eventModel.State);
            }

            return Task.FromResult(response);
        }

        public async Task<ObservableCollection<StateModel>> GetVehicleStates()
        {
            List<StateModel> states = null;

            if (cacheService.Exists(STATES))
            {
                states = cacheService.Get<List<StateModel>>(STATES);
            }
            else
            {
                states = await locationRepository.GetVehicleStates();
                // Whatever the repository returns, except null, is cached for a day.
                if (states != null)
                {
                    cacheService.AddItem(STATES, states, TimeSpan.FromDays(1));
                }
            }

            return new ObservableCollection<StateModel>(states ?? new List<StateModel>());
        }

        /// <summary>
        /// Refreshes the vehicle cache only when the fetch returns vehicles. An empty or null
        /// result leaves the previous cache in place.
        /// </summary>
        public async Task<ObservableCollection<EventModel>> GetVehiclesWithInfo(UserModel user)
        {
            var vehicles = await locationRepository.GetEventVehicles(user.Security, user.Security.UserName);

            if (vehicles != null && vehicles.Any())
            {
                // The list is cached before sorting, so the cache keeps the repository order. That
                // is why GetVehiclesFromCache sorts again.
                cacheService.AddItem(VEHICLES, vehicles, TimeSpan.FromDays(1));
                vehicles = vehicles.OrderBy(x => x.ServiceCode).ToList();
            }
            else
            {
                vehicles = new List<EventModel>();
            }

            return new ObservableCollection<EventModel>(vehicles);
        }
    }
}
