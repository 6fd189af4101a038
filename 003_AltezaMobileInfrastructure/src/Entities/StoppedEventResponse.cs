using Newtonsoft.Json;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// A stop event during a route; the time comes as strings.
    /// </summary>
    class StoppedEventResponse
    {
        [JsonProperty("FormatoTiempoString")]
        public string TimeFormatString { get; set; }

        [JsonProperty("Tiempo")]
        public string Time { get; set; }

        /// <summary>
        /// The stop type and ignition come as integer codes.
        /// </summary>
        [JsonProperty("TipoDetenido")]
        public int StoppedType { get; set; }

        [JsonProperty("Ignicion")]
        public int Ignition { get; set; }
    }
}
