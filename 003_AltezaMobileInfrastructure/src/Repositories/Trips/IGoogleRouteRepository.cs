using System.Collections.Generic;
using System.Threading.Tasks;
using Alteza.Mobile.Model.Dto;

namespace Alteza.Mobile.Infrastructure.Repositories.Trips
{
    public interface IGoogleRouteRepository
    {
        /// <summary>
        /// Returns snapped points for the given events and key; the key is supplied by the caller.
        /// </summary>
        Task<List<PointDto>> GetGoogleSnapToRoad(string eventsDay, string key);
    }
}
