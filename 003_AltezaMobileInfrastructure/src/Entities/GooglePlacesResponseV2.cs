using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Same keys as the first places reply, but each prediction maps to AddressPrediction.
    /// </summary>
    internal class GooglePlacesResponseV2
    {
        [JsonProperty("predictions")]
        public List<AddressPrediction> Predictions { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }
}
