using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Road-snapped points; with no attributes, binding relies on Newtonsoft.Json matching key
    /// names without regard to case.
    /// </summary>
    internal class GoogleSnappedResponse
    {
        public List<TripSnapPointResponse> SnappedPoints { get; set; }
    }
}
