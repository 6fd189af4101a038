using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Prediction text split into a main part and a secondary part.
    /// </summary>
    class StructuredFormatting
    {
        [JsonProperty("main_text")]
        public string mainText { get; set; }

        /// <summary>
        /// The offsets in these spans point into mainText.
        /// </summary>
        [JsonProperty("main_text_matched_substrings")]
        public List<MainTextMatchedSubstrings> mainTextMatchedSubstrings { get; set; }

        [JsonProperty("secondary_text")]
        public string SecondaryText { get; set; }


    }
}
