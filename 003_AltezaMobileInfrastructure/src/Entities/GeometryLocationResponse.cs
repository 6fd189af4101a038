using Newtonsoft.Json;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Point plus viewport for a geocoding result.
    /// </summary>
    public class GeometryLocationResponse
    {
        [JsonProperty("location")]
        public LocationResponse Location { get; set; }

        [JsonProperty("viewport")]
        public ViewPortResponse ViewPort { get; set; }
    }
}
