using System.Collections.Generic;
using System.Threading.Tasks;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Preference;

namespace Alteza.Mobile.Infrastructure.Repositories.Preference
{
    public interface IPreferenceRepository
    {
        /// <summary>
        /// Lists the time zones available to the secured user.
        /// </summary>
        Task<List<TimeZoneModel>> GetTimeZone(SecurityModel security);

        /// <summary>
        /// SO names the device operating system whose app version is wanted.
        /// </summary>
        Task<string> GetAppVersion(string SO);

        /// <summary>
        /// Reports the outcome of saving the user's preferences as a bool.
        /// </summary>
        Task<bool> SavePreferenceUser(SecurityModel security, PreferenceUserDto preferenceUserDto);
    }
}
