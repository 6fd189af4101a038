using Newtonsoft.Json;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Result of a turn-on command.
    /// </summary>
    class TurnOnResponse
    {
        public int Accepted { get; set; }

        [JsonProperty("MensajeRespuesta")]
        public string MessageReply { get; set; }

        /// <summary>
        /// ResultOn is a text result; StateOn is the boolean state.
        /// </summary>
        [JsonProperty("ResultadoEncender")]
        public string ResultOn { get; set; }

        [JsonProperty("EstadoEncendido")]
        public bool StateOn { get; set; }
    }
}
