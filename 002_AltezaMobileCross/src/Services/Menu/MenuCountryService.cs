using Alteza.Mobile.Infrastructure.Repositories.Menu;
using Alteza.Mobile.Model.Menu;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Menu
{
    public class MenuCountryService : IMenuCountryService
    {
        /// <summary>
        /// Fixed channel id sent with every menu request.
        /// </summary>
        private readonly int channelId = 2;
        private readonly IMenuCountryRepository menuCountryRepository;

        public MenuCountryService(IMenuCountryRepository menuCountryRepository)
        {
            this.menuCountryRepository = menuCountryRepository;
        }

        /// <summary>
        /// The catch only covers exceptions thrown while the call is being started. A task that
        /// faults later still reaches the caller. A null roles list throws inside the try and
        /// yields an empty menu.
        /// </summary>
        public Task<ObservableCollection<MenuCountryModel>> GetMenuItems(int countryId, List<string> roles)
        {
            try
            {
                // Roles are sent as one comma-separated string, for example "admin,user".
                return menuCountryRepository.GetMenuItems(countryId, channelId, string.Join(",", roles));
            }
            catch
            {
                return Task.FromResult(new ObservableCollection<MenuCountryModel>());
            }
        }
    }
}
