using Newtonsoft.Json;
using Alteza.Mobile.Model.Traffic;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Reply to a route assignment; its keys "IdRoute" and "IdTrip" begin with a capital letter,
    /// unlike those in the request.
    /// </summary>
    public class AssignRouteResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("startPoint")]
        public PointResponse StartPoint { get; set; }

        [JsonProperty("endPoint")]
        public PointResponse EndPoint { get; set; }

        /// <summary>
        /// The property name is spelled UserNmae, but the JSON key is "user".
        /// </summary>
        [JsonProperty("user")]
        public string UserNmae { get; set; }

        /// <summary>
        /// CustomerId is an int here but a string in the request.
        /// </summary>
        [JsonProperty("customerId")]
        public int CustomerId { get; set; }

        [JsonProperty("serviceCode")]
        public string ServiceCode { get; set; }

        [JsonProperty("distance")]
        public double Distance { get; set; }

        [JsonProperty("duration")]
        public double Duration { get; set; }

        [JsonProperty("IdRoute")]
        public string RouteId { get; set; }

        [JsonProperty("IdTrip")]
        public string TripId { get; set; }
    }
}
