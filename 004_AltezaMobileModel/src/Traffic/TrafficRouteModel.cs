namespace Alteza.Mobile.Model.Traffic
{
    /// <summary>
    /// Route assigned to a vehicle, by route and trip. StateRoute is empty when none is running.
    /// </summary>
    public class TrafficRouteModel
    {
        public string RouteId { get; set; }
        public string TripId { get; set; }
        public string StateRoute { get; set; }
    }
}
