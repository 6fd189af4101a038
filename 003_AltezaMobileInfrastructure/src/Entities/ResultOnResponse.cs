using Newtonsoft.Json;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Result of a turn-on command; the "placa" key binds to ServiceCode.
    /// </summary>
    public class ResultOnResponse
    {
        [JsonProperty("placa")]
        public string ServiceCode { get; set; }

        /// <summary>
        /// The date stays a string as it was received and is not parsed.
        /// </summary>
        [JsonProperty("fecha")]
        public string Date { get; set; }

        [JsonProperty("TiempoEspera")]
        public int WaitTime { get; set; }

        [JsonProperty("AceptaSatelital")]
        public bool IsSatellite { get; set; }

        [JsonProperty("Resultado")]
        public string Result { get; set; }
    }
}
