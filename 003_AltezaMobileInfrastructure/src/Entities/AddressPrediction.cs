/*
 * Holds one address prediction read by Newtonsoft.Json, where each JsonProperty attribute maps a
 * snake_case JSON key to a property.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Entities
{
    internal class AddressPrediction
    {
        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// Stays null when the JSON omits this key.
        /// </summary>
        [JsonProperty("matched_substrings")]
        public List<MatchedSubstringResponse> MatchedSubstrings { get; set; }

        [JsonProperty("place_id")]
        public string PlaceId { get; set; }

        [JsonProperty("reference")]
        public string Reference { get; set; }

        /// <summary>
        /// The attribute fixes the JSON key, so the lowercase property name does not affect
        /// deserialization.
        /// </summary>
        [JsonProperty("structured_formatting")]
        public StructuredFormatting structuredFormatting { get; set; }

        [JsonProperty("terms")]
        public List<TermResponse> Terms { get; set; }

        [JsonProperty("types")]
        public List<string> Types { get; set; }
    }
}
