using System.Collections.Generic;

namespace Alteza.Mobile.Model.Traffic
{
    /// <summary>
    /// One place autocomplete suggestion.
    /// </summary>
    public class GooglePlacesModel
    {
        public string Description { get; set; }

        public string PlaceId { get; set; }

        public string Id { get; set; }

        public string Reference { get; set; }

        public List<string> Types { get; set; }
    }
}
