using Alteza.Mobile.Infrastructure.Repositories.Preference;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Preference;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Preference
{
    /// <summary>
    /// Thin pass-through to the preference repository that wraps list results for binding.
    /// </summary>
    public class PreferenceService : IPreferenceService
    {
        private readonly IPreferenceRepository preferenceRepository;

        public PreferenceService(IPreferenceRepository preferenceRepository)
        {
            this.preferenceRepository = preferenceRepository;
        }

        public Task<string> GetAppVersion(string SO)
        {
            return preferenceRepository.GetAppVersion(SO);
        }

        public async Task<ObservableCollection<TimeZoneModel>> GetTimeZone(SecurityModel security)
        {
            var response = await preferenceRepository.GetTimeZone(security);
            // Wraps the list in an ObservableCollection so bound views can watch it for changes.
            return new ObservableCollection<TimeZoneModel>(response);
        }

        public async Task<bool> SavePreferenceUser(SecurityModel security, PreferenceUserDto preferenceUserDto)
        {
            return await preferenceRepository.SavePreferenceUser(security, preferenceUserDto);
        }
    }
}
