/*
 * Contract returning the observable menu items for a country id and a list of role names.
 */
using Alteza.Mobile.Model.Menu;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Menu
{
    public interface IMenuCountryService
    {
        Task<ObservableCollection<MenuCountryModel>> GetMenuItems(int countryId, List<string> roles);
    }
}
