using Flurl;
using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Infrastructure.Mappers;
using Alteza.Mobile.Model.Configuration;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Traffic;
using System;
using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.TrafficControl
{
    /// <summary>
    /// Finished-route history; dates from the service are shifted by the offset given to the list
    /// call.
    /// </summary>
    public class RouteHistoryRepository : IRouteHistoryRepository
    {
        private readonly string urlTrafficControl;
        /// <summary>
        /// Shared state: it is set only by GetEndRoutesHistory and read by every ConvertTimeZone,
        /// so detail calls use the offset from the last list call (0 before any).
        /// </summary>
        private int TimeZone { get; set; }

        public RouteHistoryRepository(ISettings settings)
        {
            urlTrafficControl = HttpService.UrlServiceFormatter(settings.Services.TrafficControl);
        }

        public Task<EndRouteDto> GetEndRoutesHistory(GetEndRouteDto getEndRoute, int timeZone)
        {
            var result = new EndRouteDto();

            var response = HttpService.Get<System.Collections.Generic.List<EndRouteResponse>>($"{urlTrafficControl}/Route/finished".SetQueryParams(new
            {
                StartDate = getEndRoute.StartDate,
                EndDate = getEndRoute.EndDate,
                userId = getEndRoute.UserName,
                serviceCode = getEndRoute.ServiceCode
            })).Result;

            // Must be set before mapping, since MapEndRouteDto converts dates through
            // ConvertTimeZone.
            TimeZone = timeZone;
            if (response.IsException)
            {
                throw response.Exception;
            }

            if (response.Data != null)
            {
                result = MapEndRouteDto(response.Data, response.StatusCode.ToString());
            }

            return System.Threading.Tasks.Task.FromResult(result);
        }

        public Task<EndRouteForDetailModel> GetEndRoutesHistoryDetail(string idRoute, string idTrip)
        {
            var result = new EndRouteForDetailModel();

            var response = HttpService.Get<EndRouteForDetailResponse>($"{urlTrafficControl}/Route/{idRoute}/trip/{idTrip}/history").Result;
            if (response.IsException)
            {
                throw response.Exception;
            }

            if (response.Data != null)
            {
                result = MapEndRouteForDetailModel(response.Data);
            }

            return System.Threading.Tasks.Task.FromResult(result);
        }

        private EndRouteForDetailModel MapEndRouteForDetailModel(EndRouteForDetailResponse data)
        {
            return new EndRouteForDetailModel()
            {
                ArrivalDate = ConvertTimeZone(data.ArrivalDate),
                AssignmentDate = ConvertTimeZone(data.AssignmentDate),
                EndDate = ConvertTimeZone(data.EndDate),
                EndLocation = data.EndLocation,
                RouteId = data.RouteId,
                StartDate = ConvertTimeZone(data.StartDate),
                StartLocation = data.StartLocation,
                TotalTimeInHours = data.TotalTimeInHours,
                TripId = data.TripId,
                ServiceCode = data.ServiceCode,
            };
        }

        private EndRouteDto MapEndRouteDto(System.Collections.Generic.List<EndRouteResponse> data, string statusCode)
        {
            return new EndRouteDto()
            {
                EndRoutes = MapEndRoutes(data),
                StatusCode = statusCode
            };
        }

        private System.Collections.ObjectModel.ObservableCollection<EndRouteModel> MapEndRoutes(System.Collections.Generic.List<EndRouteResponse> data)
        {
            var result = new System.Collections.ObjectModel.ObservableCollection<EndRouteModel>();

            foreach (var end in data)
            {
                result.Add(MapEndRoute(end));
            }

            return result;
        }

        private EndRouteModel MapEndRoute(EndRouteResponse data)
        {
            return new EndRouteModel()
            {
                EndDate = ConvertTimeZone(data.EndDate),
                RouteId = data.RouteId,
                TripId = data.TripId,
                ServiceCode = data.ServiceCode,
            };
        }

        /// <summary>
        /// Parses the date as invariant culture and adds TimeZone hours: "2023-01-10T08:00:00" with
        /// TimeZone -5 gives 03:00. Null or an unparseable value throws in Convert.ToDateTime;
        /// Convert.ToDateTime(null) returns MinValue, which yields a default DateTimeOffset.
        /// </summary>
        public DateTimeOffset ConvertTimeZone(string RouteDate)
        {
            var parse = Convert.ToDateTime(RouteDate);
            DateTimeOffset result = new DateTimeOffset();

            if (RouteDate != null && parse != DateTime.MinValue)
            {
                result = DateTimeOffset.Parse(RouteDate, System.Globalization.CultureInfo.InvariantCulture).AddHours(TimeZone);
            }

            return result;
        }
    }
}
