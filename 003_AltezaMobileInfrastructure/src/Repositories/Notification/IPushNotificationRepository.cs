using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.Notification
{
    /// <summary>
    /// Checks and removes push registrations keyed by device token and tag together.
    /// </summary>
    public interface IPushNotificationRepository
    {
        Task<bool> IsRegister(string deviceToken, string tag);

        Task Unregister(string deviceToken, string tag);
    }
}
