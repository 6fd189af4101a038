using Alteza.Mobile.Model.Map;

namespace Alteza.Mobile.Model.Dto
{
    /// <summary>
    /// A point snapped to the road, with the index of the point it came from.
    /// </summary>
    public class PointDto
    {
        public Coordinate Location { get; set; }
        public int OriginalIndex { get; set; }
    }
}
