using Newtonsoft.Json;

namespace Alteza.Mobile.Infrastructure.Entities
{
    internal class AlarmAttendResponse
    {
        /// <summary>
        /// JSON names are camelCase, so each one is mapped explicitly.
        /// </summary>
        [JsonProperty("isAttend")]
        public bool IsAttend { get; set; }

        [JsonProperty("businessName")]
        public string BusinessName { get; set; }

        [JsonProperty("user")]
        public string User { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
