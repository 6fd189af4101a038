using System.Collections.Generic;
using System.Threading.Tasks;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Vehicle;
using Xamarin.Forms.GoogleMaps;

namespace Alteza.Mobile.Infrastructure.Repositories.Location
{
    /// <summary>
    /// Location lookups for the fleet: the device position, groups, vehicle events and states.
    /// </summary>
    public interface ILocationRepository
    {
        /// <summary>
        /// Uses the Xamarin.Forms.GoogleMaps Position type, so callers can place the result on the
        /// map directly.
        /// </summary>
        Task<Position> GetCurrentLocation();
        Task<List<GroupModel>> GetCustomerGroups(SecurityModel security, int customerId);
        /// <summary>
        /// Returns the events of every vehicle visible to userName.
        /// </summary>
        Task<List<EventModel>> GetEventVehicles(SecurityModel security, string userName);
        /// <summary>
        /// Returns the single most recent event for one service code.
        /// </summary>
        Task<EventModel> GetLastEvent(SecurityModel security, string serviceCode);
        Task<List<GroupModel>> GetUserGroups(SecurityModel security, string userName);
        /// <summary>
        /// The only member here that takes no security model.
        /// </summary>
        Task<List<StateModel>> GetVehicleStates();


    }
}
