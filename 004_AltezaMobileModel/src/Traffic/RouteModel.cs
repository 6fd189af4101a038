using System.Collections.ObjectModel;
using Alteza.Mobile.Model.Base;

namespace Alteza.Mobile.Model.Traffic
{
    /// <summary>
    /// One route made up of its legs.
    /// </summary>
    public class RouteModel : NotifyPropertyChange
    {
        public ObservableCollection<LegModel> Legs { get; set; }
    }
}
