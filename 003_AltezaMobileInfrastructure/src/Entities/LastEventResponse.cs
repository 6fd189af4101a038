using Newtonsoft.Json;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Latest event for a vehicle, with its arrival time kept as a raw string.
    /// </summary>
    internal class LastEventResponse
    {
        [JsonProperty("FechaHoraLlegada")]
        public string ArrivalDate { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("placa")]
        public string ServiceCode { get; set; }
    }
}
