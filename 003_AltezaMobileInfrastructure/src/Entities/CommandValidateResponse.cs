using Newtonsoft.Json;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Validation of a command response; Accepted is an integer code.
    /// </summary>
    class CommandValidateResponse
    {
        public int Accepted { get; set; }

        [JsonProperty("Respuesta")]
        public string Response { get; set; }
    }
}
