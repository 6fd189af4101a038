/*
 * A point given by latitude, longitude and address text, with no change notices.
 */
using Alteza.Mobile.Model.Base;

namespace Alteza.Mobile.Model.Alarm
{
    public class LocationModel : NotifyPropertyChange
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string Address { get; set; }
    }
}
