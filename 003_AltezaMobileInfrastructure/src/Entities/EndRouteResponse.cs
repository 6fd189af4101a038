using Newtonsoft.Json;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Minimal reply that marks the end of a route.
    /// </summary>
    public class EndRouteResponse
    {
        [JsonProperty("routeId")]
        public string RouteId { get; set; }

        [JsonProperty("tripId")]
        public string TripId { get; set; }

        [JsonProperty("endDate")]
        public string EndDate { get; set; }

        [JsonProperty("serviceCode")]
        public string ServiceCode { get; set; }
    }
}
