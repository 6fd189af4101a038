using Newtonsoft.Json;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// User preferences sent for saving, with JSON keys in camelCase.
    /// </summary>
    public class PreferenceRequest
    {
        /// <summary>
        /// The property is named User, but it is sent under the key "userName".
        /// </summary>
        [JsonProperty("userName")]
        public string User { get; set; }

        [JsonProperty("zone")]
        public string Zone { get; set; }

        [JsonProperty("timeZone")]
        public string TimeZone { get; set; }

        [JsonProperty("measure")]
        public string Measure { get; set; }

        /// <summary>
        /// Whole-hour offset that goes with the time zone.
        /// </summary>
        [JsonProperty("hoursDifference")]
        public int HoursDifference { get; set; }
    }
}
