using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Notification;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.Notification
{
    public interface INotificationSettingRepository
    {
        /// <summary>
        /// The culture name picks the language of the returned settings.
        /// </summary>
        Task<List<NotificationSettingModel>> Get(UserModel user, string cultureName);

        /// <summary>
        /// Saves one setting at a time and reports the outcome as a bool.
        /// </summary>
        Task<bool> Save(UserModel user, NotificationSettingModel notificationSetting);
    }
}
