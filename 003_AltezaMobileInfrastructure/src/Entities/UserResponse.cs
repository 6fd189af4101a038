using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Login user data, with Spanish JSON keys mapped to English names.
    /// </summary>
    class UserResponse
    {
        [JsonProperty("ReferenciaAplicaciones")]
        public string ApplicationsReference { get; set; }

        [JsonProperty("idPais")]
        public int CountryId { get; set; }

        [JsonProperty("idCliente")]
        public int CustomerId { get; set; }

        /// <summary>
        /// Whole-hour difference that goes with TimeZone.
        /// </summary>
        [JsonProperty("HorasDiferencia")]
        public int DifferenceHours { get; set; }

        [JsonProperty("roles")]
        public List<string> Roles { get; set; }

        [JsonProperty("ReferenciaServicios")]
        public string ServiceReference { get; set; }

        [JsonProperty("RazonSocial")]
        public string SocialReason { get; set; }

        /// <summary>
        /// Status is bound from the key "State".
        /// </summary>
        [JsonProperty("State")]
        public string Status { get; set; }

        [JsonProperty("ZonaHoraria")]
        public string TimeZone { get; set; }

        [JsonProperty("UnidadMedida")]
        public string UnitMeasure { get; set; }
    }
}
