/*
 * Contract for user preferences: reading the app version for an operating system string, loading
 * time zones, and saving a preference DTO.
 */
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Preference;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Preference
{
    public interface IPreferenceService
    {
        Task<string> GetAppVersion(string SO);
        Task<ObservableCollection<TimeZoneModel>> GetTimeZone(SecurityModel security);
        Task<bool> SavePreferenceUser(SecurityModel security, PreferenceUserDto preferenceUserDto);
    }
}
