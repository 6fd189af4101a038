using Newtonsoft.Json;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// State of a vehicle on a route trip, keyed by its route and trip ids.
    /// </summary>
    public class StatusVehiclesResponse
    {
        [JsonProperty("idRoute")]
        public string IdRoute { get; set; }

        [JsonProperty("idTrip")]
        public string IdTrip { get; set; }

        [JsonProperty("userName")]
        public string UserName { get; set; }

        [JsonProperty("serviceCode")]
        public string ServiceCode { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }
    }
}
