using Alteza.Mobile.Model.Base;

namespace Alteza.Mobile.Model.Vehicle
{
    /// <summary>
    /// A vehicle in a pick list.
    /// </summary>
    public class VehicleListModel : NotifyPropertyChange
    {
        bool isChecked;

        public EventModel Event { get; set; }
        public bool IsChecked { get => isChecked; set => SetPropertyValue(ref isChecked, value); }
    }
}
