using Microsoft.Azure.NotificationHubs;
using Alteza.Mobile.Model.Configuration;
using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.Notification
{
    public class PushNotificationRepository : IPushNotificationRepository
    {
        private readonly NotificationHubClient notificationHub;

        public PushNotificationRepository( ISettings settings)
        {
            notificationHub = new NotificationHubClient(settings.PushNotification.ManagementConnectionString, settings.PushNotification.HubName);
        }

        /// <summary>
        /// Fetches every registration for the tag (no page limit) and compares each PnsHandle
        /// exactly against the token; the first match ends the loop.
        /// </summary>
        public async Task<bool> IsRegister(string deviceToken,string tag)
        {
            bool found = false;

            var registerDevices = await notificationHub.GetRegistrationsByTagAsync(tag, int.MaxValue);
            foreach (var registrationDescription in registerDevices)
            {
                if (registrationDescription.PnsHandle == deviceToken)
                {
                    found = true;
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// Deletes every registration of the tag whose PnsHandle is the device token.
        /// </summary>
        public async Task Unregister(string deviceToken, string tag)
        {
            var registerDevices = await notificationHub.GetRegistrationsByTagAsync(tag, int.MaxValue);
            foreach (var registrationDescription in registerDevices)
            {
                if (registrationDescription.PnsHandle == deviceToken)
                {
                    await notificationHub.DeleteRegistrationAsync(registrationDescription);
                }
            }
        }

    }
}
