/*
 * Contract for a user's alarm permissions and their session: saving is keyed by user name,
 * deletion by device id.
 */
using Alteza.Mobile.Model.User;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.BoundedContext
{
    public interface IUserService
    {
        Task<UserPermissionModel> GetPermissionAlarms(string userName);
        Task<bool> SaveSessionUser(string username);
        Task<bool> DeleteSessionUser(string DeviceId);

    }
}
