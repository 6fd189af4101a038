using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// A vehicle route for a day, with Spanish JSON keys mapped to English names.
    /// </summary>
    class VehicleRouteResponse
    {
        [JsonProperty("Placa")]
        public string ServiceCode { get; set; }

        [JsonProperty("Estado")]
        public string State { get; set; }

        [JsonProperty("DireccionInicial")]
        public string InitialAddress { get; set; }

        [JsonProperty("DireccionFinal")]
        public string EndAddress { get; set; }

        [JsonProperty("FechaInicial")]
        public DateTime InitialDate { get; set; }

        [JsonProperty("FechaFinal")]
        public DateTime EndDate { get; set; }

        [JsonProperty("Tiempo")]
        public string Time { get; set; }

        [JsonProperty("TiempoTs")]
        public string TimeTs { get; set; }

        [JsonProperty("Eventos")]
        public List<EventDayResponse> Events { get; set; }

        /// <summary>
        /// The distance arrives as a string and is parsed with the invariant culture, so "12.5"
        /// gives 12.5.
        /// </summary>
        public double Distance
        {
            get
            {
                var value = 0.0;

                // An empty or unparseable string gives 0.0, and this getter does not throw.
                if (!string.IsNullOrEmpty(DistanceString) &&
                    double.TryParse(DistanceString,
                        NumberStyles.Number,
                        CultureInfo.InvariantCulture,
                        out value))
                {
                    return value;
                }

                return 0.0;
            }
        }

        /// <summary>
        /// The raw distance text; Distance reads from it.
        /// </summary>
        [JsonProperty("Distancia")]
        public string DistanceString { get; set; }

        /// <summary>
        /// TimeTm is numeric, while Time and TimeTs are strings.
        /// </summary>
        [JsonProperty("TiempoTm")]
        public double TimeTm { get; set; }

        [JsonProperty("EventoDetenidos")]
        public List<StoppedEventResponse> StoppedEvents { get; set; }

        /// <summary>
        /// Ignition is an integer code.
        /// </summary>
        [JsonProperty("Encendido")]
        public int Ignition { get; set; }
    }
}
