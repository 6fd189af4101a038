using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Vehicle group; the "vehicles" key fills the property named ServiceCodes.
    /// </summary>
    internal class GroupResponse
    {
        [JsonProperty("customerId")]
        public int CustomerId { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("vehicles")]
        public List<VehicleGroup> ServiceCodes { get; set; }
    }    

    /// <summary>
    /// Vehicle in a group, given by its service code and nickname.
    /// </summary>
    public class VehicleGroup
    {
        [JsonProperty("serviceCode")]
        public string ServiceCode { get; set; }

        [JsonProperty("nickName")]
        public string Nickname { get; set; }
    }

}
