using System.Collections.Generic;
using Alteza.Mobile.Model.Vehicle;

namespace Alteza.Mobile.Model.Dto
{
    /// <summary>
    /// Search text and the groups and states picked to narrow the vehicle list. Null lists mean
    /// no narrowing; Source is the screen the filter belongs to.
    /// </summary>
    public class FilterDto
    {
        public string SearchText { get; set; }
        public List<GroupModel> SelectedGroups { get; set; }
        public List<StateModel> SelectedStates { get; set; }
        public object Source { get; set; }

        /// <summary>
        /// True when any part of the filter narrows the list.
        /// </summary>
        public bool IsSelectedFilters => !string.IsNullOrEmpty(SearchText) || SelectedGroups != null || SelectedStates != null;
    }
}
