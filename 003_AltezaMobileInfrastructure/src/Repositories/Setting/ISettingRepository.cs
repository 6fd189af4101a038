using System.Collections.Generic;
using System.Threading.Tasks;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Setting;

namespace Alteza.Mobile.Infrastructure.Repositories.Setting
{
    public interface ISettingRepository
    {
        /// <summary>
        /// Menu settings depend on the country as well as the user.
        /// </summary>
        Task<List<SettingModel>> GetMenuSetting(int countryId, SecurityModel securityModel);
    }
}
