using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.VehicleRoute;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.VehicleRoute
{
    public interface IVehicleRouteRepository
    {
        /// <summary>
        /// Returns the vehicle's route events for the current day.
        /// </summary>
        Task<List<VehicleRouteEventModel>> GetCurrentDayVehicle(SecurityModel security, VehicleRouteDto vehicleRoute);
    }
}
