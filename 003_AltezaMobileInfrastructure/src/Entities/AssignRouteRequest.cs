using Newtonsoft.Json;
using Alteza.Mobile.Model.Traffic;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Route assignment sent with camelCase keys; RouteId and TripId go out as "idRoute" and
    /// "idTrip".
    /// </summary>
    internal class AssignRouteRequest
    {
        [JsonProperty("customerId")]
        public string CustomerId { get; set; }

        [JsonProperty("distance")]
        public double Distance { get; set; }

        [JsonProperty("duration")]
        public double Duration { get; set; }

        [JsonProperty("endPoint")]
        public PointModel EndPoint { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("idRoute")]
        public string RouteId { get; set; }

        [JsonProperty("serviceCode")]
        public string ServiceCode { get; set; }

        [JsonProperty("startPoint")]
        public PointModel StartPoint { get; set; }

        [JsonProperty("idTrip")]
        public string TripId { get; set; }

        /// <summary>
        /// The property named UnitTimeZone is written under the key "offset".
        /// </summary>
        [JsonProperty("offset")]
        public int UnitTimeZone { get; set; }

        [JsonProperty("user")]
        public string UserName { get; set; }
    }
}
