using System.Collections.Generic;
using Alteza.Mobile.Model.Base;

namespace Alteza.Mobile.Model.Vehicle
{
    /// <summary>
    /// A group of vehicles offered in the filter. SelectAll marks the "all groups" entry.
    /// </summary>
    public class GroupModel : NotifyPropertyChange
    {
        bool isChecked;

        public int CustomerId { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public List<string> ServiceCodes { get; set; }
        public bool SelectAll { get; set; }
        public bool IsChecked { get => isChecked; set => SetPropertyValue(ref isChecked, value); }
    }
}
