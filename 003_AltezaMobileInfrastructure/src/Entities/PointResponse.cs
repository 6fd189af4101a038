using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// A named point; Coordinates holds the position as a list of doubles.
    /// </summary>
    public class PointResponse
    {
        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("street")]
        public string Street { get; set; }

        [JsonProperty("coordinates")]
        public List<double> Coordinates { get; set; }

    }
}
