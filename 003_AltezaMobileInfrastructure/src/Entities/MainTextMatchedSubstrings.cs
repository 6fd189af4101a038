using Newtonsoft.Json;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// One matched span inside the main text of a place prediction, given as a start offset and a
    /// length.
    /// </summary>
    class MainTextMatchedSubstrings
    {
        [JsonProperty("length")]
        public int Length { get; set; }

        [JsonProperty("offset")]
        public int Offset { get; set; }
    }
}
