using Newtonsoft.Json;
using System;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Net promoter survey state for a user, with the dates it was modified and shown, and its
    /// display count.
    /// </summary>
    public class NpsResponse
    {
        [JsonProperty("userName")]
        public string UserName { get; set; }

        [JsonProperty("dateModified")]
        public DateTime DateModified { get; set; }

        /// <summary>
        /// The JSON key is spelled "answear", and it must stay that way to bind.
        /// </summary>
        [JsonProperty("answear")]
        public bool IsAnswear { get; set; }

        [JsonProperty("dateAppear")]
        public DateTime DateAppear { get; set; }

        [JsonProperty("howManyAppeared")]
        public int HowManyApppeared { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }
    }
}
