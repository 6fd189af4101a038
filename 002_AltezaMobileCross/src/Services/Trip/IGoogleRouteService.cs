using Alteza.Mobile.Model.Map;
using Alteza.Mobile.Model.VehicleRoute;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Trip
{
    /// <summary>
    /// Contract for turning a day's vehicle events into a road-snapped path for the map.
    /// </summary>
    public interface IGoogleRouteService
    {
        /// <summary>
        /// The result is a list of coordinates built from the given events, not the events
        /// themselves.
        /// </summary>
        Task<List<Coordinate>> GetGoogleSnapToRoad(List<EventDayModel> eventsDay);
    }
}
