using Plugin.AzurePushNotification;
using Alteza.Mobile.Infrastructure.Repositories.Notification;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Notification
{
    public class PushNotificationService : IPushNotificationService
    {
        private readonly IPushNotificationRepository notificationRepository;

        public PushNotificationService(IPushNotificationRepository notificationRepository)
        {
            this.notificationRepository = notificationRepository;
        }

        /// <summary>
        /// Without a device token there is nothing to look up, so this reports not registered and
        /// makes no repository call.
        /// </summary>
        public Task<bool> IsRegister(string tag)
        {
            if (!string.IsNullOrEmpty(CrossAzurePushNotification.Current.Token))
                return notificationRepository.IsRegister(
                    CrossAzurePushNotification.Current.Token, tag);
            else
                return Task.FromResult(false);

        }

        public async Task RegisterAsync(params string[] tags)
        {
            // An existing registration is removed first so the device ends up with only the new
            // tag set and no leftover tags.
            if (CrossAzurePushNotification.Current.IsRegistered)
                await CrossAzurePushNotification.Current.UnregisterAsync();
            await CrossAzurePushNotification.Current.RegisterAsync(tags);
        }

        public async Task UnregisterAsync()
        {
            // Unregistering also clears the notifications already shown on the device.
            await CrossAzurePushNotification.Current.UnregisterAsync();
            CrossAzurePushNotification.Current.ClearAllNotifications();
        }

        private void Current_OnTokenRefresh(object source, Plugin.AzurePushNotification.AzurePushNotificationTokenEventArgs e)
        {
        }
    }
}
