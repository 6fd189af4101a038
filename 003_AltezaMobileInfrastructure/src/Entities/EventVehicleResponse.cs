using Newtonsoft.Json;
using System;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Vehicle event that accepts two key styles: the camelCase public properties, or the older
    /// keys handled by the private setters below.
    /// </summary>
    internal class EventVehicleResponse
    {
        [JsonProperty("serviceCode")]
        public string ServiceCode { get; set; }

        [JsonProperty("latitude")]
        public double Latitude { get; set; }

        [JsonProperty("longitude")]
        public double Longitude { get; set; }

        [JsonProperty("address")]
        public string Address { get; set; }

        [JsonProperty("addressTown")]
        public string AddressTown { get; set; }

        /// <summary>
        /// GenerationDate is kept as a string, while GenerationDateGMT is parsed as a DateTime.
        /// </summary>
        [JsonProperty("generationDate")]
        public string GenerationDate { get; set; }

        [JsonProperty("generationDateGMT")]
        public DateTime GenerationDateGMT { get; set; }

        [JsonProperty("hour")]
        public string Hour { get; set; }

        [JsonProperty("near")]
        public string Near { get; set; }

        [JsonProperty("arrivalTimeStamp")]
        public DateTime ArrivalTimeStamp { get; set; }

        [JsonProperty("speed")]
        public int Speed { get; set; }

        [JsonProperty("ignition")]
        public int Ignition { get; set; }

        [JsonProperty("heading")]
        public string Heading { get; set; }

        [JsonProperty("minStopped")]
        public double MinStopped { get; set; }

        [JsonProperty("levelBattery")]
        public int LevelBattery { get; set; }

        [JsonProperty("temperature")]
        public string Temperature { get; set; }

        [JsonProperty("metersCustomerPoint")]
        public double MetersCustomerPoint { get; set; }

        [JsonProperty("nameCustomerPoint")]
        public string NameCustomerPoint { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("codeEventUnified")]
        public string CodeEventUnified { get; set; }

        [JsonProperty("deviceType")]
        public string DeviceType { get; set; }

        [JsonProperty("locationStatus")]
        public string LocationStatus { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Write-only private members that Newtonsoft.Json uses because of their attributes; they
        /// copy values from the older keys into the public properties.
        /// </summary>
        [JsonProperty("Placa")]
        private string Placa { set => ServiceCode = value; }

        [JsonProperty("Latitud")]
        private double Latitud { set => Latitude = value; }

        [JsonProperty("Longitud")]
        private double Longitud { set => Longitude = value; }

        [JsonProperty("ArrivalTS")]
        private DateTime ArrivalTS { set => ArrivalTimeStamp = value; }

        [JsonProperty("GenerationHour")]
        private string GenerationHour { set => Hour = value; }

        [JsonProperty("StateVehicle")]
        private string StateVehicle { set => State = value; }
    }
}
