using System;

namespace Alteza.Mobile.Model.VehicleRoute
{
    /// <summary>
    /// One reported position of a route segment.
    /// </summary>
    public class EventDayModel
    {
        public string Id { get; set; }
        public string ServiceCode { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public DateTime Date { get; set; }
        public DateTime DateGMT { get; set; }
        public string Address { get; set; }
        public string Department { get; set; }
        public string Municipality { get; set; }
        public decimal Speed { get; set; }
        public decimal Odometer { get; set; }
        public decimal Distance { get; set; }
        public int Ignition { get; set; }
    }
}
