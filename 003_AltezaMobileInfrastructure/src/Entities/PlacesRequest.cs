using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Autocomplete query input, restricted to the given countries and tied to a session token.
    /// </summary>
    public class PlacesRequest
    {
        public string Input { get; set; }

        public int Type { get; set; }   

        public string SessionToken { get; set; }

        public string Languaje { get; set; }

        /// <summary>
        /// A null or empty list leaves the query without any country filter from this entity.
        /// </summary>
        public List<string> Countries { get; set; } 

    }
}
