using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// One leg of a directions route with its totals, end points and steps.
    /// </summary>
    public class LegResponse
    {
        [JsonProperty("distance")]
        public DistanceOrDurationResponse Distance { get; set; }

        [JsonProperty("duration")]
        public DistanceOrDurationResponse Duration { get; set; }

        [JsonProperty("end_address")]
        public string EndAddress { get; set; }

        [JsonProperty("end_location")]
        public LocationResponse EndLocation { get; set; }

        [JsonProperty("start_address")]
        public string StartAddress { get; set; }

        [JsonProperty("start_location")]
        public LocationResponse StartLocation { get; set; }


        [JsonProperty("steps")]
        public List<StepResponse> Steps { get; set; }
    }    
}
