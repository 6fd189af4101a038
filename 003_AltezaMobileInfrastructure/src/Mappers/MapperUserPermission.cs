using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Model.User;

namespace Alteza.Mobile.Infrastructure.Mappers
{
    public static class MapperUserPermission
    {
        /// <summary>
        /// Copies only the alarm permissions and business name from the user response.
        /// </summary>
        public static UserPermissionModel ConvertToEntity(UserMonoLithResponse userMonoLithResponse)
        {
            return new UserPermissionModel()
            {
                AttendAlarm = userMonoLithResponse.AttendAlarm,
                ViewAlarm = userMonoLithResponse.ViewAlarm,
                BusinessName = userMonoLithResponse.BusinessName
            };
        }
    }
}
