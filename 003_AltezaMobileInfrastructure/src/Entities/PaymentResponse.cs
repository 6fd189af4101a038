using Newtonsoft.Json;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Payment start result, with the process URL to open, the request id and its status.
    /// </summary>
    class PaymentResponse
    {
        [JsonProperty("processUrl")]
        public string ProcessUrl { get; set; }

        [JsonProperty("requestId")]
        public int RequestId { get; set; }

        /// <summary>
        /// The status fields are lower-case names bound as they stand.
        /// </summary>
        [JsonProperty("status")]
        public StatusResponse Status { get; set; }
    }
}
