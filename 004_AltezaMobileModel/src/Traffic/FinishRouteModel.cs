namespace Alteza.Mobile.Model.Traffic
{
    /// <summary>
    /// Final route summary with distance, duration and endpoints.
    /// </summary>
    public class FinishRouteModel
    {
        public int CustomerId { get; set; }
        public double Distance { get; set; }
        public double Duration { get; set; }
        public string ServiceCode { get; set; }
        public string UserName { get; set; }
        public PointModel EndPoint { get; set; }
        public PointModel StartPoint { get; set; }
        public string RouteId { get; set; }
        public string TripId { get; set; }
    }
}
