using Newtonsoft.Json;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Finished trip with its dates kept as raw strings and the total time as hours.
    /// </summary>
    public class EndRouteForDetailResponse
    {
        [JsonProperty("routeId")]
        public string RouteId { get; set; }

        [JsonProperty("tripId")]
        public string TripId { get; set; }

        [JsonProperty("endDate")]
        public string EndDate { get; set; }

        [JsonProperty("assignmentDate")]
        public string AssignmentDate { get; set; }

        [JsonProperty("startDate")]
        public string StartDate { get; set; }

        [JsonProperty("arrivalDate")]
        public string ArrivalDate { get; set; }

        [JsonProperty("startLocation")]
        public string StartLocation { get; set; }

        [JsonProperty("serviceCode")]
        public string ServiceCode { get; set; }

        [JsonProperty("endLocation")]
        public string EndLocation { get; set; }

        [JsonProperty("totalTimeInHours")]
        public double TotalTimeInHours { get; set; }
    }
}
