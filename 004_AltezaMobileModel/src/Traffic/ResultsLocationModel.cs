using System.Collections.Generic;

namespace Alteza.Mobile.Model.Traffic
{
    /// <summary>
    /// Geocode hit. The bounds lists carry the box edges.
    /// </summary>
    public class ResultsLocationModel
    {
        public string FormattedAddress { get; set; }
        public string PlaceId { get; set; }
        public List<string> Types { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public List<double> LatitudeBounds { get; set; }
        public List<double> LongitudeBounds { get; set; }
    }
}
