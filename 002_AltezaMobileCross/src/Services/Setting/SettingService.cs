using Alteza.Mobile.Cross.Providers.Translate;
using Alteza.Mobile.Infrastructure.Repositories.Setting;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Setting;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Setting
{
    /// <summary>
    /// Loads the settings menu and replaces its keys with translated text.
    /// </summary>
    public class SettingService : ISettingService
    {
        private readonly ISettingRepository settingRepository;
        private readonly ITranslateService translateService;

        public SettingService(ISettingRepository settingRepository, ITranslateService translateService)
        {
            this.settingRepository = settingRepository;
            this.translateService = translateService;
        }

        public async Task<ObservableCollection<SettingModel>> GetMenuSetting(int countryId, SecurityModel securityModel)
        {
            var settingList = await settingRepository.GetMenuSetting(countryId, securityModel);
            return new ObservableCollection<SettingModel>(GetTranslateText(settingList));
        }

        /// <summary>
        /// Changes the items in place and returns the same list. Text is always translated, while
        /// an empty Title becomes null instead of being translated.
        /// </summary>
        private List<SettingModel> GetTranslateText(List<SettingModel> listSettingModel)
        {
            listSettingModel.ForEach(x =>
            {
                x.Text = translateService.Get(x.Text);
                x.Title = !string.IsNullOrEmpty(x.Title) ? translateService.Get(x.Title) : null;
            });
            return listSettingModel;
        }
    }
}
