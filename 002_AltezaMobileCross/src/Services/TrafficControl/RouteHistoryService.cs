using Alteza.Mobile.Infrastructure.Repositories.TrafficControl;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Traffic;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.TrafficControl
{
    /// <summary>
    /// Passes route history queries straight through to the repository.
    /// </summary>
    public class RouteHistoryService : IRouteHistoryService
    {
        private IRouteHistoryRepository routeHistoryRepository;

        public RouteHistoryService(IRouteHistoryRepository routeHistoryRepository)
        {
            this.routeHistoryRepository = routeHistoryRepository;
        }

        /// <summary>
        /// The time zone goes to the repository unchanged. This service does no conversion.
        /// </summary>
        public Task<EndRouteDto> GetEndRoutesHistory(GetEndRouteDto getEndRoute, int timeZone)
        {
            return routeHistoryRepository.GetEndRoutesHistory(getEndRoute, timeZone);
        }

        public Task<EndRouteForDetailModel> GetEndRoutesHistoryDetail(string idRoute, string idTrip)
        {
            return routeHistoryRepository.GetEndRoutesHistoryDetail(idRoute, idTrip);
        }
    }
}
