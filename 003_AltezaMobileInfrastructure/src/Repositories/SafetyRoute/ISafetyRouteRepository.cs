using System.Collections.Generic;
using System.Threading.Tasks;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.SafetyRoute;

namespace Alteza.Mobile.Infrastructure.Repositories.SafetyRoute
{
    /// <summary>
    /// Safety route operations. They take a UserModel where most other repositories take a
    /// SecurityModel.
    /// </summary>
    public interface ISafetyRouteRepository
    {
        /// <summary>
        /// All filters are optional. Empty strings and false are the defaults, so a call with only
        /// the user uses no filters.
        /// </summary>
        Task<List<SafetyRouteModel>> GetActiveRoutes(UserModel security, string physicalId = "", string driverId = "", bool lastSafetyRoute = false, string clientId = "");

        /// <summary>
        /// CreateRouteV1 and CreateRouteV2 both exist and return the same DTO type; callers choose
        /// which one to call.
        /// </summary>
        Task<SafetyRouteDto> CreateRouteV1(SafetyRouteModel safetyRouteModel, UserModel security);

        Task<SafetyRouteDto> GetRoute(UserModel security, int idRoute);

        /// <summary>
        /// Both overloads deactivate a route. This one selects it by route id.
        /// </summary>
        Task DeActivateRoute(UserModel security, int idRoute);

        /// <summary>
        /// This overload selects the route by vehicle service code instead.
        /// </summary>
        Task DeActivateRoute(UserModel security, string serviceCode);

        /// <summary>
        /// Returns the user's access to the safety route feature.
        /// </summary>
        Task<SafetyRouteAccessModel> GetServiceAccess(UserModel security);

        Task<SafetyRouteDto> CreateRouteV2(SafetyRouteModel safetyRouteModel, UserModel security);

        Task<List<SafeyRouteNotificationsModel>> GetNotificationSettings(UserModel security);
    }
}
