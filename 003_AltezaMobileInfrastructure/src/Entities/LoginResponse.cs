using Newtonsoft.Json;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Login reply holding the token and the user record from "dbUser".
    /// </summary>
    internal class LoginResponse
    {
        [JsonProperty("token")]
        public string Token { get; set; }

        [JsonProperty("dbUser")]
        public UserResponse User { get; set; }
    }
}
