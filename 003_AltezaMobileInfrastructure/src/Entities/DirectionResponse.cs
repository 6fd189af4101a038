using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Entities
{ 
    /// <summary>
    /// Directions reply with its routes and a status string, which callers should check before
    /// using Routes.
    /// </summary>
    public class DirectionResponse
    {
        [JsonProperty("routes")]
        public List<RouteResponse> Routes { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }
}
