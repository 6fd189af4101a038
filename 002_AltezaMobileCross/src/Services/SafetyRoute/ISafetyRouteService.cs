/*
 * Contract for safety routes: checking access, creating and deactivating routes, listing active or
 * recent routes for a vehicle id, enriching vehicle events, notification settings and onboarding
 * flags.
 */
using Alteza.Mobile.Model.SafetyRoute;
using System.Threading.Tasks;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Login;
using System.Collections.ObjectModel;
using Alteza.Mobile.Model.Vehicle;
using System.Collections.Generic;

namespace Alteza.Mobile.Cross.Services.SafetyRoute
{
    public interface ISafetyRouteService
    {
        Task<SafetyRouteAccessModel> GetAccess(UserModel security);
        Task<SafetyRouteDto> CreateSafetyRoute(SafetyRouteModel safetyRouteModel, UserModel security);
        Task<List<SafetyRouteModel>> GetActiveSafetyRoutes(UserModel security, string physicalId, string driverId, string clientId);
        /// <summary>
        /// A route can be deactivated by its numeric id or, through the next overload, by its
        /// service code.
        /// </summary>
        Task DeactiveRoute(UserModel security, int Id);
        Task DeactiveRoute(UserModel security, string serviceCode);
        /// <summary>
        /// The in modifier keeps the method from replacing the caller's collection reference, but
        /// it can still change the items inside it.
        /// </summary>
        Task EnrichVehicles(UserModel security, in ObservableCollection<EventModel> vehicles, int clientId);
        Task<List<SafetyRouteModel>> GetLastSafetyRoutes(UserModel security, string physicalId);
        Task<ObservableCollection<SafeyRouteNotificationsModel>> GetNotificationSettings(UserModel security);
        Task<bool> GetSafetyRouteOnboarding(UserModel user, string feature);
        /// <summary>
        /// The only synchronous member; it returns nothing, while its matching getter is awaited.
        /// </summary>
        void SaveSafetyRouteOnboarding(UserModel user, string feature);
    }
}
