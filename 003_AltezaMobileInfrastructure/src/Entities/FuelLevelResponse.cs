using Newtonsoft.Json;
using System;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// One fuel reading; Level is bound to the processed value key "fuelValueProcessed".
    /// </summary>
    internal class FuelLevelResponse
    {
        [JsonProperty("eventDate")]
        public DateTime Date { get; set; }

        [JsonProperty("fuelValueProcessed")]
        public double Level { get; set; }

        [JsonProperty("serviceCode")]
        public string ServiceCode { get; set; }
    }
}
