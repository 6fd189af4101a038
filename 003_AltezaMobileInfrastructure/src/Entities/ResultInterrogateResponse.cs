using Newtonsoft.Json;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Result of an interrogation command, with Spanish JSON keys mapped to English names.
    /// </summary>
    class ResultInterrogateResponse
    {
        [JsonProperty("Resultado")]
        public string Result { get; set; }

        /// <summary>
        /// The number of interrogations left against the number allowed.
        /// </summary>
        [JsonProperty("InterrogacionesDisponibles")]
        public int InterrogationsAvailable { get; set; }

        [JsonProperty("TiempoEspera")]
        public int WaitTime { get; set; }

        [JsonProperty("AceptaSatelital")]
        public bool IsSatellite { get; set; }

        [JsonProperty("InterrogacionesPermitidas")]
        public int InterrogationsAllowed { get; set; }

        /// <summary>
        /// This has no JSON attribute, so it binds by its own name, "Token".
        /// </summary>
        public string Token { get; set; }
    }
}
