using Newtonsoft.Json;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// A matched span inside a prediction description, given as a start offset and a character
    /// count.
    /// </summary>
    class MatchedSubstringResponse
    {
        [JsonProperty("length")]
        public int Length { get; set; }

        [JsonProperty("offset")]
        public int Offset { get; set; }
    }
}
