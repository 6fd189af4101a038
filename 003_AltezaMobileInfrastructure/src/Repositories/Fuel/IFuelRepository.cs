using Alteza.Mobile.Model.Vehicle;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alteza.Mobile.Model.Login;

namespace Alteza.Mobile.Infrastructure.Repositories.Fuel
{
    /// <summary>
    /// Fetches fuel levels for the given service codes, using the caller's security context.
    /// </summary>
    public interface IFuelRepository
    {
        Task<List<FuelLevelModel>> GetFuelLevel(SecurityModel security, string[] serviceCodes);
    }
}
