using Newtonsoft.Json;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Result of a remote command; the date stays the raw string the server sends.
    /// </summary>
    public class CommandResponse
    {
        [JsonProperty("placa")]
        public string ServiceCode { get; set; }

        [JsonProperty("fecha")]
        public string Date { get; set; }

        [JsonProperty("TiempoEspera")]
        public int WaitTime { get; set; }

        [JsonProperty("AceptaSatelital")]
        public bool IsSatellite { get; set; }

        /// <summary>
        /// The key "Resultado" fills a bool named State.
        /// </summary>
        [JsonProperty("Resultado")]
        public bool State { get; set; }
    }
}
