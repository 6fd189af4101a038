using System.Collections.Generic;

namespace Alteza.Mobile.Model.Traffic
{
    /// <summary>
    /// Point with its coordinates as a list of numbers.
    /// </summary>
    public class PointModel
    {
        public string Description { get; set; }
        public string Street { get; set; }
        public List<double> Coordinates { get; set; }
    }
}
