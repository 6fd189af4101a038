using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Geocoding reply whose status string tells whether Results holds anything.
    /// </summary>
    public class GeocodeResponse
    {
        [JsonProperty("results")]
        public List<ResultsLocationResponse> Results { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }
}
