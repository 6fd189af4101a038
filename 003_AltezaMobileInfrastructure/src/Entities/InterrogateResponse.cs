using Newtonsoft.Json;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Reply to a position query; StateInterrogate is nullable so an absent state stays distinct
    /// from false.
    /// </summary>
    internal class InterrogateResponse
    {
        /// <summary>
        /// Accepted has no attribute, so it binds to the key "Accepted".
        /// </summary>
        public int Accepted { get; set; }

        [JsonProperty("MensajeRespuesta")]
        public string MessageReply { get; set; }

        [JsonProperty("ResultadoInterrogacion")]
        public string ResultInterrogate { get; set; }

        [JsonProperty("EstadoInterrogacion")]
        public bool? StateInterrogate { get; set; }

        [JsonProperty("TiempoEspera")]
        public int WaitTime { get; set; }

        [JsonProperty("AceptaSatelital")]
        public bool IsSatellital { get; set; }

        [JsonProperty("InterrogacionesDisponibles")]
        public int InterrogationsAvailable { get; set; }
    }
}
