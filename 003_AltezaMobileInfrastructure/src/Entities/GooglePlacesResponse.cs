using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Entities
{ 
    /// <summary>
    /// Place autocomplete reply; it shares its keys with the second version below and differs only
    /// in the prediction type.
    /// </summary>
    internal class GooglePlacesResponse
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("predictions")]
        public List<PredictionResponse> Predictions { get; set; }
    }
}
