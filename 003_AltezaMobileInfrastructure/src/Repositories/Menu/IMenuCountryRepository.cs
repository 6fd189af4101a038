using Alteza.Mobile.Model.Menu;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.Menu
{
    public interface IMenuCountryRepository
    {
        /// <summary>
        /// The roles parameter is one string, so several roles must be packed into it by the
        /// caller.
        /// </summary>
        Task<ObservableCollection<MenuCountryModel>> GetMenuItems(int idCountry, int idChannel, string roles);
    }
}
