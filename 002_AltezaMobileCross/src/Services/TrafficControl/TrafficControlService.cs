using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Providers.Phone;
using Alteza.Mobile.Cross.Providers.Translate;
using Alteza.Mobile.Cross.Services.Tracing;
using Alteza.Mobile.Infrastructure.Repositories.TrafficControl;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Traffic;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using static Alteza.Mobile.Model.Traffic.MenuActionsModel;

namespace Alteza.Mobile.Cross.Services.TrafficControl
{
    /// <summary>
    /// Only the repository comes in through the constructor. The translation, trace and phone
    /// services are resolved from Startup, so the container must be built before this class is
    /// created.
    /// </summary>
    public class TrafficControlService : ITrafficControlService
    {
        private readonly ITrafficControlRepository trafficControlRepository;
        private readonly ITranslateService translateService;
        private readonly ITraceService traceService;
        private readonly IPhoneService phoneService;
        public TrafficControlService(ITrafficControlRepository trafficControlRepository)
        {
            translateService = Startup.Resolve<ITranslateService>();
            this.trafficControlRepository = trafficControlRepository;
            traceService = Startup.Resolve<ITraceService>();
            phoneService = Startup.Resolve<IPhoneService>();
        }

        public Task<AssignRouteDto> AssignRouteToVehicleSelected(TrafficControlModelDto assignRouteModel)
        {
            return trafficControlRepository.AssignRouteToVehicleSelected(assignRouteModel);
        }

        /// <summary>
        /// When the beta check throws, the error is reported and the response stays false, so only
        /// the default items (Directions) are shown.
        /// </summary>
        public async Task<ObservableCollection<MenuActionsModel>> FillActionsVehicle(SecurityModel security, int customerId, TrafficRouteModel trafficRoute)
        {
            ObservableCollection<MenuActionsModel> menuActions = null;
            bool response = false;

            try
            {
                response = await trafficControlRepository.IsBetaNewFeature(security, customerId);
            }
            catch (Exception ex)
            {
                traceService.SendException(ex, security.UserName, string.Empty, phoneService);
            }

            var menuItems = GetMenuItems(response, trafficRoute);

            // Route items appear only when the beta flag is true. Otherwise the list is filtered
            // down to items marked IsDefault.
            if (response && menuItems.Any())
            {
                menuActions = new ObservableCollection<MenuActionsModel>(menuItems);
            }
            else
            {
                menuActions = new ObservableCollection<MenuActionsModel>(menuItems.Where(s => s.IsDefault == true));
            }

            return menuActions;
        }

        /// <summary>
        /// Route items are visible only when the beta flag is true, and Directions is always
        /// visible.
        /// </summary>
        private List<MenuActionsModel> GetMenuItems(bool response, TrafficRouteModel trafficRoute)
        {
            var menuItems = new List<MenuActionsModel> {
                            new MenuActionsModel { Title = translateService.Get("strAssignRoute"), Icon= "ic_route", Type= CommandType.ASSIGN_ROUTE, IsVisible= response, Label= translateService.Get("strNew") },
                            new MenuActionsModel { Title = translateService.Get("strRouteHistory"), Icon= "ic_report", Type= CommandType.ROUTE_HISTORY, IsVisible= response },
                            new MenuActionsModel { Title = translateService.Get("strFinishRoute"), Icon= "ic_closer", Type= CommandType.END_ROUTE, IsVisible= response },
                            new MenuActionsModel { Title = translateService.Get("strIndications"), Icon= "ic_directions", Type = CommandType.DIRECTIONS, IsVisible = true, IsDefault = true },

            }.Select(x =>
            {
                // A route already in progress, shown by a non-empty StateRoute, hides Assign. With
                // no route, End is hidden instead. So Assign and End never appear together.
                if (trafficRoute != null && !string.IsNullOrEmpty(trafficRoute.StateRoute))
                {
                    if (x.Type == CommandType.ASSIGN_ROUTE)
                    {
                        x.IsVisible = false;
                    }
                }

                if (trafficRoute == null || string.IsNullOrEmpty(trafficRoute.StateRoute))
                {
                    if (x.Type == CommandType.END_ROUTE)
                    {
                        x.IsVisible = false;
                    }
                }
                return x;
            }).ToList();

            // Hidden items are removed, not just flagged, so the menu only ever contains visible
            // actions.
            menuItems = menuItems.Where(c => c.IsVisible).ToList();
            return menuItems;
        }

        /// <summary>
        /// Only the route and trip ids are sent. A null trafficRoute throws here.
        /// </summary>
        public Task<FinishRouteDto> FinishRouteToVehicleSelected(TrafficRouteModel trafficRoute)
        {
            var model = new FinishRouteModel
            {
                RouteId = trafficRoute.RouteId,
                TripId = trafficRoute.TripId
            };

            return trafficControlRepository.FinishRouteToVehicleSelected(model);
        }

        public Task<GeocodeModel> GetCurrentLocationInAddress(string longitude, string latitude)
        {
            return trafficControlRepository.GetCurrentLocationAddress(longitude, latitude);
        }

        public Task<AssignRouteDto> GetRoute(string routeId, string tripId)
        {
            return trafficControlRepository.GetRoute(routeId, tripId);
        }

        public Task<ObservableCollection<StatusVehiclesModel>> GetStatusVehicles(string IdClient)
        {
            return trafficControlRepository.GetStatusVehicles(IdClient);
        }

        public Task<bool> IsBetaNewFeature(SecurityModel security, int customerId)
        {
            return trafficControlRepository.IsBetaNewFeature(security, customerId);
        }
    }
}
