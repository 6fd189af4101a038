using System.Collections.Generic;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.Map;
using Alteza.Mobile.Model.Vehicle;

namespace Alteza.Mobile.Model.Dto
{
    /// <summary>
    /// A line to draw on the map, in a hex colour, optionally for a vehicle.
    /// </summary>
    public class PolylineDto
    {
        public string Color { get; set; }
        public EventModel Event { get; set; }
        public List<Coordinate> Position { get; set; }
        public TypePolyline TypePolyline { get; set; }
    }
}
