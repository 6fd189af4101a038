using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// One autocomplete prediction in the place service's snake_case JSON shape.
    /// </summary>
    class PredictionResponse
    {
        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Each span gives an offset and a length into Description.
        /// </summary>
        [JsonProperty("matched_substrings")]
        public List<MatchedSubstringResponse> MatchedSubstrings { get; set; }

        /// <summary>
        /// The place id can be used to look up the full place details.
        /// </summary>
        [JsonProperty("place_id")]
        public string PlaceId { get; set; }

        [JsonProperty("reference")]
        public string Reference { get; set; }

        /// <summary>
        /// The description split into terms, each tagged with its offset.
        /// </summary>
        [JsonProperty("terms")]
        public List<TermResponse> Terms { get; set; }

        [JsonProperty("types")]
        public List<string> Types { get; set; }
    }
}
