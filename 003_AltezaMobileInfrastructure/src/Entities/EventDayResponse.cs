using Newtonsoft.Json;
using System;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// One event in a day's history, mapped from the Spanish JSON keys.
    /// </summary>
    internal class EventDayResponse
    {
        [JsonProperty("Placa")]
        public string ServiceCode { get; set; }

        [JsonProperty("Latitud")]
        public double Latitude { get; set; }

        [JsonProperty("Longitud")]
        public double Longitude { get; set; }

        [JsonProperty("FechaGeneracion")]
        public DateTime Date { get; set; }

        /// <summary>
        /// Both the local and the GMT generation time are read, so neither needs to be derived from
        /// the other.
        /// </summary>
        [JsonProperty("FechaGeneracionGMT")]
        public DateTime DateGMT { get; set; }

        [JsonProperty("Direccion")]
        public string Address { get; set; }

        [JsonProperty("Departamento")]
        public string Department { get; set; }

        [JsonProperty("Municipio")]
        public string Municipality { get; set; }

        /// <summary>
        /// Speed, odometer and distance are decimals, which avoids binary rounding of the values
        /// read.
        /// </summary>
        [JsonProperty("Velocidad")]
        public decimal Speed { get; set; }

        [JsonProperty("Odometro")]
        public decimal Odometer { get; set; }

        [JsonProperty("Distancia")]
        public decimal Distance { get; set; }

        /// <summary>
        /// Ignition arrives as an int rather than a bool.
        /// </summary>
        [JsonProperty("Encendido")]
        public int Ignition { get; set; }

        [JsonProperty("Sentido_String")]
        public string WayString { get; set; }

        [JsonProperty("CodigoEvento")]
        public string Id { get; set; }
    }
}
