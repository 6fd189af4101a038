using Alteza.Mobile.Cross.Controls.ViewModels;
using Alteza.Mobile.Model.Dto;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.ViewModels.Interfaces
{
    /// <summary>
    /// Implemented by screens whose results come from a search bar and filters.
    /// </summary>
    public interface IResultSearch
    {
        FilterDto Filter { get; set; }
        SearchBarViewModel SearchBarContext { get; set; }
        /// <summary>
        /// Applies the current Filter to the results.
        /// </summary>
        Task ApplyFilters();
        Task Refresh();
    }
}
