using Alteza.Mobile.Model.Alarm;

namespace Alteza.Mobile.Model.Traffic
{
    /// <summary>
    /// One step with distance, duration and ends.
    /// </summary>
    public class StepModel
    {
        public AttributeModel Distance { get; set; }
        public AttributeModel Duration { get; set; }
        public LocationModel EndLocation { get; set; }
        public LocationModel StartLocation { get; set; }
    }
}
