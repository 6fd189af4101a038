using Alteza.Mobile.Cross.Providers.Translate;
using Alteza.Mobile.Infrastructure.Repositories.Notification;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Notification;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Notification
{
    public class NotificationSettingService : INotificationSettingService
    {
        private readonly INotificationSettingRepository notificationSettingRepository;
        private readonly ITranslateService translateService;

        public NotificationSettingService(INotificationSettingRepository notificationSettingRepository, ITranslateService translateService)
        {
            this.notificationSettingRepository = notificationSettingRepository;
            this.translateService = translateService;
        }

        public async Task<ObservableCollection<NotificationSettingModel>> GetNotificationType(UserModel user)
        {
            // The current culture name is passed so the repository returns setting labels in the
            // user's language.
            var response = await notificationSettingRepository.Get(user, translateService.GetCultureName());
            return new ObservableCollection<NotificationSettingModel>(response);
        }

        public async Task<bool> SaveConfiguration(UserModel user, NotificationSettingModel notificationSetting)
        {
            // Returns the repository's success flag unchanged.
            return await notificationSettingRepository.Save(user, notificationSetting);
        }
    }
}
