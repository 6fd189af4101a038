using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Vehicle;
using Alteza.Mobile.Model.VehicleRoute;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Vehicle
{
    /// <summary>
    /// Contract for a vehicle's events over the current day.
    /// </summary>
    public interface IVehicleRouteService
    {
        /// <summary>
        /// Takes the user's preferences so the results follow their settings.
        /// </summary>
        Task<List<VehicleRouteEventModel>> GetCurrentDayVehicleAsync(SecurityModel security, EventModel detailEvent, PreferencesModel preferences);        
    }
}
