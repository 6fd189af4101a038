using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Envelope for a fuel query; Result is meant to be read only when IsSuccess is true, with
    /// Exception holding the error text.
    /// </summary>
    internal class FuelLevelHttpResponse
    {
        [JsonProperty("exception")]
        public string Exception { get; set; }

        [JsonProperty("isSuccess")]
        public bool IsSuccess { get; set; }

        [JsonProperty("result")]
        public List<FuelLevelResponse> Result { get; set; }
    }
}
