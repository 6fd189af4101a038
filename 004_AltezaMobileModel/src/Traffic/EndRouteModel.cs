using System;

namespace Alteza.Mobile.Model.Traffic
{
    /// <summary>
    /// Request that closes a route at EndDate.
    /// </summary>
    public class EndRouteModel
    {
        public string RouteId { get; set; }
        public string TripId { get; set; }
        public DateTimeOffset EndDate { get; set; }
        public string ServiceCode { get; set; }
    }
}
