using System.Threading.Tasks;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Traffic;

namespace Alteza.Mobile.Infrastructure.Repositories.TrafficControl
{
    public interface IRouteHistoryRepository
    {
        /// <summary>
        /// The time zone is passed as an int beside the query DTO.
        /// </summary>
        Task<EndRouteDto> GetEndRoutesHistory(GetEndRouteDto getEndRoute, int timeZone);

        /// <summary>
        /// Detail lookup needs both the route id and the trip id.
        /// </summary>
        Task<EndRouteForDetailModel> GetEndRoutesHistoryDetail(string idRoute, string idTrip);
    }
}
