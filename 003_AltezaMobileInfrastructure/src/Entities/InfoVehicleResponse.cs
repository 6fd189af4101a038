using Newtonsoft.Json;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Basic vehicle identity data: device serial, name, state and VIN.
    /// </summary>
    internal class InfoVehicleResponse
    {
        [JsonProperty("deviceSerial")]
        public string DeviceSerial { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("serviceCode")]
        public string ServiceCode { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("vinNumber")]
        public string VinNumber { get; set; }
    }
}
