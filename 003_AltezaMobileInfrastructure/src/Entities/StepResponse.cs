using Newtonsoft.Json;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// One step of a route leg, with its distance, duration and end points.
    /// </summary>
    public class StepResponse
    {
        [JsonProperty("distance")]
        public DistanceOrDurationResponse Distance { get; set; }

        [JsonProperty("duration")]
        public DistanceOrDurationResponse Duration { get; set; }

        [JsonProperty("end_location")]
        public LocationResponse EndLocation { get; set; }

        [JsonProperty("start_location")]
        public LocationResponse StartLocation { get; set; }
    }
}
