using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Infrastructure.Mappers;
using Alteza.Mobile.Model.Configuration;
using Alteza.Mobile.Model.Menu;
using System.Collections.ObjectModel;

using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.Menu
{
    public class MenuCountryRepository : IMenuCountryRepository
    {
        private readonly string urlApp;

        public MenuCountryRepository(ISettings settings)
        {
            urlApp = settings.Services.CountryManager.UrlServiceFormatter();
        }

        /// <summary>
        /// Any failure, thrown or reported, sets Data to null, and the mapper is then given null;
        /// callers get whatever MapToEntity returns for null.
        /// </summary>
        public Task<ObservableCollection<MenuCountryModel>> GetMenuItems(int idCountry, int idChannel, string roles)
        {
            RestHttpResponse<MenuCountryResponse> result = new RestHttpResponse<MenuCountryResponse>();

            var url = $"{urlApp}/Menu/{idCountry}/{idChannel}?roles={roles}";

            try
            {
           
            result =  HttpService.Get<MenuCountryResponse>(url).Result;

                if (result.IsException)
                {
                    throw result.Exception;
                }

            }
            catch
            {
                result.Data = null;
            }

            return Task.FromResult(result.Data.MapToEntity());
        }
    }
}
