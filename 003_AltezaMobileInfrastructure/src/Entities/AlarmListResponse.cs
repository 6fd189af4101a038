using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Wraps one page of alarms with its paging data and a count, mapped from lowercase JSON keys.
    /// </summary>
    internal class AlarmListResponse
    {
        [JsonProperty("alarms")]
        public IEnumerable<AlarmResponse> Alarms { get; set; }

        [JsonProperty("pager")]
        public Paging Pager { get; set; }

        [JsonProperty("count")]
        public int Count { get; set; }
    }
}
