using Newtonsoft.Json;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Action and Counter both map to "actionModule", and Newtonsoft.Json rejects duplicate member
    /// names on the same type.
    /// </summary>
    internal class CounterRequest
    {
        [JsonProperty("actionModule")]
        public string Action { get; set; }

        [JsonProperty("actionModule")]
        public string Counter { get; set; }

        [JsonProperty("TypeService")]
        public string ServiceType { get; set; }

        public string UrlResource { get; set; }
    }
}
