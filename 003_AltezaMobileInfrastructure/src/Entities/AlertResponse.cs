using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Alert read from a payload that mixes key casings; the attributes below rename only the keys
    /// that differ from the property names.
    /// </summary>
    internal class AlertResponse
    {
        public string Address { get; set; }

        public string Comment { get; set; }

        public List<DataDisplayResponse> DataDisplay { get; set; }

        public string Description { get; set; }

        public string DescriptionLabel { get; set; }

        /// <summary>
        /// Detail text arrives once per language, so both properties are kept side by side.
        /// </summary>
        public string Detail_En { get; set; }

        public string Detail_Es { get; set; }

        /// <summary>
        /// Bound to the key "DateGeneration", not to the property name.
        /// </summary>
        [JsonProperty("DateGeneration")]
        public DateTime GenerationDate { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public string Priority { get; set; }

        /// <summary>
        /// The JSON key "Placa" fills ServiceCode.
        /// </summary>
        [JsonProperty("Placa")]
        public string ServiceCode { get; set; }

        public int State { get; set; }

        public string Title { get; set; }

        public string Type { get; set; }

        [JsonProperty("User")]
        public string UserName { get; set; }

        public bool Read { get; set; }

        public bool Deleted { get; set; }
    }
}
