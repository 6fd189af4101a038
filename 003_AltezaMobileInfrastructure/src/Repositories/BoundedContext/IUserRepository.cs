using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.User;
using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.BoundedContext
{
    /// <summary>
    /// Definition of IUserRepository for the BoundedContext
    /// </summary>
    public interface IUserRepository
    {
        /// <summary>
        /// Gets the possible actions of the user for a specified alarm.
        /// </summary>
        /// <param name="userName">Name of the user to validate.</param>
        /// <returns><see cref="UserPermissionModel"/></returns>
        Task<UserPermissionModel> GetPermissionAlarms(string userName);

        /// <summary>
        /// Save the session for push notification
        /// </summary>
        /// <param name="sessionDto">Session object</param>
        /// <returns>True or false</returns>
        Task<bool> SaveSessionUser(SessionDto sessionDto);

        /// <summary>
        /// Delete session for the device
        /// </summary>
        /// <param name="DeviceId">Device id</param>
        /// <returns>True or false</returns>
        Task<bool> DeleteSessionUser(string DeviceId);
    }
}
