using Newtonsoft.Json;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// A map viewport given by two corner points.
    /// </summary>
    public class ViewPortResponse
    {
        [JsonProperty("northeast")]
        public LocationResponse NorthEast { get; set; }

        [JsonProperty("southwest")]
        public LocationResponse SouthEast { get; set; }
    }
}
