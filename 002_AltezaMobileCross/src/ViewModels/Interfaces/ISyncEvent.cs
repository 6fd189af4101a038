using Alteza.Mobile.Model.Vehicle;
using System.Collections.ObjectModel;

namespace Alteza.Mobile.Cross.ViewModels.Interfaces
{
    /// <summary>
    /// Search screen whose results are kept in step with the shared vehicle list.
    /// </summary>
    public interface ISyncEvent : IResultSearch
    {
        /// <summary>
        /// Set when no vehicle matches the search.
        /// </summary>
        bool NotFound { get; set; }

        ObservableCollection<EventModel> VehiclesSource { get; set; }
    }
}
