using Newtonsoft.Json;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Login payload; property names are given explicitly, so "PasswordHash" and "Salt" keep their
    /// capital letters on the wire.
    /// </summary>
    internal class LoginRequest
    {
        [JsonProperty(PropertyName = "callUrl")]
        public string CallUrl { get; set; }

        [JsonProperty(PropertyName = "noSchedules")]
        public bool NoSchedules { get; set; }

        [JsonProperty(PropertyName = "password")]
        public string Password { get; set; }

        [JsonProperty(PropertyName = "PasswordHash")]
        public string PasswordHash { get; set; }

        [JsonProperty(PropertyName = "Salt")]
        public string Salt { get; set; }

        [JsonProperty(PropertyName = "userName")]
        public string UserName { get; set; }
    }
}
