using Alteza.Mobile.Model.Base;
using Alteza.Mobile.Model.Enumerations;

namespace Alteza.Mobile.Model.Vehicle
{
    /// <summary>
    /// A vehicle state offered in the filter. SelectAll marks the "all states" entry.
    /// </summary>
    public class StateModel : NotifyPropertyChange
    {
        bool isChecked;

        public VehicleState State { get; set; }
        public string Name { get; set; }
        public int Order { get; set; }
        public bool SelectAll { get; set; }
        public bool IsChecked { get => isChecked; set => SetPropertyValue(ref isChecked, value); }
    }
}
