using Newtonsoft.Json;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Distance or duration given both as display text and as an integer value.
    /// </summary>
    public class DistanceOrDurationResponse
    {
        [JsonProperty("text")]
        public string Text { get; set; }

        [JsonProperty("value")]
        public int Value { get; set; }
    }
}
