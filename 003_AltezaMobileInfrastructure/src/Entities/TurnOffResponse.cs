using Newtonsoft.Json;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Result of a turn-off command.
    /// </summary>
    class TurnOffResponse
    {
        public int Accepted { get; set; }

        [JsonProperty("MensajeRespuesta")]
        public string MessageReply { get; set; }

        /// <summary>
        /// The off state is bound from "EstadoApagado".
        /// </summary>
        [JsonProperty("EstadoApagado")]
        public bool StateOff { get; set; }
    }
}
