using Alteza.Mobile.Model.Base;

namespace Alteza.Mobile.Model.Traffic
{
    /// <summary>
    /// Route assignment with its start and end points; none of its properties notify the UI.
    /// </summary>
    public class AssignRouteModel : NotifyPropertyChange
    {
        public int CustomerId { get; set; }
        public double Distance { get; set; }
        public double Duration { get; set; }
        public string ServiceCode { get; set; }
        public string UserName { get; set; }
        public string Id { get; set; }
        public string RouteId { get; set; }
        public string TripId { get; set; }
        public PointModel EndPoint { get; set; }
        public PointModel StartPoint { get; set; }
        public int UnitTimeZone { get; set; }
    }
}
