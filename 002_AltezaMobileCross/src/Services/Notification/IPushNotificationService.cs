/*
 * Contract for push registration: check a tag, register with any number of tags, or unregister.
 */
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Notification
{
    public interface IPushNotificationService
    {
        Task<bool> IsRegister(string tag);
        Task RegisterAsync(params string[] tags);
        Task UnregisterAsync();
    }
}
