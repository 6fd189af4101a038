using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// One geocoding result, with its address, place id, types and geometry.
    /// </summary>
    public class ResultsLocationResponse
    {
        [JsonProperty("formatted_address")]
        public string FormattedAddress { get; set; }

        [JsonProperty("place_id")]
        public string PlaceId { get; set; }

        [JsonProperty("types")]
        public List<string> Types { get; set; }

        [JsonProperty("geometry")]
        public GeometryLocationResponse Geometry { get; set; }
    }
}
