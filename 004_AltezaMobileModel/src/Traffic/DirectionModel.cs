using System.Collections.ObjectModel;
using Alteza.Mobile.Model.Base;

namespace Alteza.Mobile.Model.Traffic
{
    /// <summary>
    /// Directions response: routes and a status.
    /// </summary>
    public class DirectionModel : NotifyPropertyChange
    {
        public ObservableCollection<RouteModel> Routes { get; set; }
        public string Status { get; set; }
    }
}
