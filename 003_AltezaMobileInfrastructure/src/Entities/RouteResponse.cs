using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// A route made up of its legs in travel order.
    /// </summary>
    public class RouteResponse
    {
        [JsonProperty("legs")]
        public List<LegResponse> Legs { get; set; }
    }
}
