using Newtonsoft.Json;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// A point snapped to a road; OriginalIndex gives its place in the input path.
    /// </summary>
    class TripSnapPointResponse
    {
        [JsonProperty("location")]
        public TripLocationResponse Location { get; set; }

        [JsonProperty("originalIndex")]
        public int OriginalIndex { get; set; }

        [JsonProperty("placeId")]
        public string PlaceId { get; set; }
    }
}
