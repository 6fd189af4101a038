using System;
#nullable enable

namespace Alteza.Mobile.Model.Traffic
{
    /// <summary>
    /// Finished trip details. The string fields may be null; the dates are value types and never
    /// null.
    /// </summary>
    public class EndRouteForDetailModel
    {
        public string? RouteId { get; set; }
        public string? TripId { get; set; }
        public DateTimeOffset EndDate { get; set; }
        public DateTimeOffset AssignmentDate { get; set; }
        public DateTimeOffset StartDate { get; set; }
        public DateTimeOffset ArrivalDate { get; set; }
        public string? StartLocation { get; set; }
        public string? EndLocation { get; set; }
        public double TotalTimeInHours { get; set; }
        public string? ServiceCode { get; set; }
    }
}
