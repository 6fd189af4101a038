/*
 * Contract that loads a user's notification types as an observable collection and saves one
 * setting back, reporting success as a bool.
 */
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Notification;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Notification
{
    public interface INotificationSettingService
    {
        Task<ObservableCollection<NotificationSettingModel>> GetNotificationType(UserModel user);
        Task<bool> SaveConfiguration(UserModel user, NotificationSettingModel notificationSetting);
    }
}
