using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Vehicle;
using Alteza.Mobile.Infrastructure.Repositories.Fuel;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Vehicle
{
    /// <summary>
    /// Thin pass-through to the fuel repository.
    /// </summary>
    public class FuelLevelService: IFuelLevelService
    {
        readonly IFuelRepository fuelRepository;

        public FuelLevelService(IFuelRepository fuelRepository)
        {
            this.fuelRepository = fuelRepository;
        }

        /// <summary>
        /// One call returns the levels for all the given service codes.
        /// </summary>
        public async Task<List<FuelLevelModel>> GetFuelLevelsAsync(SecurityModel security, string[] serviceCodes)
        {
            return await fuelRepository.GetFuelLevel(security, serviceCodes);
        }
    }
}
