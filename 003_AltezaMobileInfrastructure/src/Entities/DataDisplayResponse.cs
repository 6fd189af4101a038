using Newtonsoft.Json;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// One labelled value to display; Value is an object because its type varies.
    /// </summary>
    internal class DataDisplayResponse
    {
        [JsonProperty("label")]
        public string Label { get; set; }

        [JsonProperty("typeParameters")]
        public string Type { get; set; }

        [JsonProperty("value")]
        public object Value { get; set; }
    }
}
