/*
 * Contract returning the settings menu for a country id and security model as an observable
 * collection.
 */
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Setting;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Setting
{
    public interface ISettingService
    {
        Task<ObservableCollection<SettingModel>> GetMenuSetting(int countryId, SecurityModel securityModel);
    }
}
