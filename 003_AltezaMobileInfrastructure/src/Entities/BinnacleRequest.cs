using Newtonsoft.Json;
using System;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Log entry request; three of its fields use the keys "Placa", "Origen" and "Fecha".
    /// </summary>
    internal class BinnacleRequest
    {
        [JsonProperty("User")]
        public string UserName { get; set; }

        public string EventDescription { get; set; }

        [JsonProperty("Placa")]
        public string ServiceCode { get; set; }

        [JsonProperty("Origen")]
        public string Source { get; set; }

        [JsonProperty("Fecha")]
        public DateTime Date { get; set; }
    }
}
