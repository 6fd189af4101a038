using Alteza.Mobile.Model.Alarm;
using Alteza.Mobile.Model.Traffic;

namespace Alteza.Mobile.Model.Dto
{
    /// <summary>
    /// A route line with its ends, length and duration.
    /// </summary>
    public class PolylineExtendDto : PolylineDto
    {
        public AttributeModel Distance { get; set; }
        public AttributeModel Duration { get; set; }
        public LocationModel StartLocation { get; set; }
        public LocationModel EndLocation { get; set; }
    }
}
