using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Traffic;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.TrafficControl
{
    /// <summary>
    /// Contract for reading closed routes; results come back as DTOs for the history screen.
    /// </summary>
    public interface IRouteHistoryService
    {   
        Task<EndRouteDto> GetEndRoutesHistory(GetEndRouteDto getEndRoute, int timeZone);        
        /// <summary>
        /// Detail needs both identifiers, since one route can hold several trips.
        /// </summary>
        Task<EndRouteForDetailModel> GetEndRoutesHistoryDetail(string idRoute, string idTrip);
    }
}
