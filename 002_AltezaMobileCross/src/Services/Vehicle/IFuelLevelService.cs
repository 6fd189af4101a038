using System.Collections.Generic;
using System.Threading.Tasks;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Vehicle;

namespace Alteza.Mobile.Cross.Services.Vehicle
{
    /// <summary>
    /// Contract for reading fuel levels of several vehicles in one call.
    /// </summary>
    public interface IFuelLevelService
    {
        /// <summary>
        /// Takes an array of service codes, one per vehicle.
        /// </summary>
        Task<List<FuelLevelModel>> GetFuelLevelsAsync(SecurityModel security, string[] serviceCodes);
    }
}
