using Alteza.Mobile.Model.Base;

namespace Alteza.Mobile.Model.Traffic
{
    /// <summary>
    /// Route state of a vehicle, by route and trip.
    /// </summary>
    public class StatusVehiclesModel : NotifyPropertyChange
    {
        public string RouteId { get; set; }
        public string TripId { get; set; }
        public string UserNameCreator { get; set; }
        public string ServiceCode { get; set; }
        public string StateRoute { get; set; }
    }
}
