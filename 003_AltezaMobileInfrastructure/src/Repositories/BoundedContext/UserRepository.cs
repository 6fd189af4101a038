using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Infrastructure.Mappers;
using Alteza.Mobile.Model.Configuration;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.User;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.BoundedContext
{
    /// <summary>
    /// Reads alarm permissions and records or removes device sessions. The short timeouts make
    /// these calls fail fast instead of holding up the caller.
    /// </summary>
    public class UserRepository : IUserRepository
    {
        private readonly string urlUser;

        public UserRepository(ISettings settings)
        {
            urlUser = HttpService.UrlServiceFormatter(settings.Services.UserMonolith);
        }


        public Task<UserPermissionModel> GetPermissionAlarms(string user)
        {
            // Permission lookup waits at most 3 seconds.
            TimeSpan time = TimeSpan.FromSeconds(3);

            RestHttpResponse<UserMonoLithResponse> responseServices = HttpService.Get<UserMonoLithResponse>($"{urlUser}/User/permissionattend/{user}", time).Result;

            // Any failure here, including a timeout, yields a default UserPermissionModel instead
            // of throwing. Callers therefore see the same result as a user with no permissions.
            if(responseServices.IsException)
            {
                return Task.FromResult(new UserPermissionModel());
            }

            UserPermissionModel userPermissionMOdel = MapperUserPermission.ConvertToEntity(responseServices.Data);
            return Task.FromResult(userPermissionMOdel);
        }


        /// <summary>
        /// Guarda la session del Usuario actual
        /// </summary>
        /// <param name="sessionDto"></param>
        /// <returns></returns>
        public Task<bool> SaveSessionUser(SessionDto sessionDto)
        {
            SessionRequest sessionRequest = new SessionRequest 
            {
                DeviceId = sessionDto.DeviceId,
                Model = sessionDto.Model,
                Manufacturer = sessionDto.Manufacturer,
                Name = sessionDto.Name,
                Platform = sessionDto.Platform,
                Version = sessionDto.Version,
                Idiom = sessionDto.Idiom,
                Language = sessionDto.Language,
                UserName = sessionDto.UserName,
                Channel = sessionDto.Channel
            };

            TimeSpan secondsEspera = TimeSpan.FromSeconds(6);           

            // Sent with an empty header set, so no Authorization header is added.
            RestHttpResponse<bool> service = HttpService.Post($"{urlUser}/V1/Session", sessionRequest, new Dictionary<string, string>(), secondsEspera).Result;

            if (service.IsException)
            {
                throw service.Exception;
            }

            return Task.FromResult(true);
        }


        /// <summary>
        /// Elimina la session actual del usuario
        /// </summary>
        /// <param name="DeviceId"></param>
        /// <returns>Boolean</returns>
        public Task<bool> DeleteSessionUser(string DeviceId)
        {

            TimeSpan secondsEspera = TimeSpan.FromSeconds(3);

            // DeviceId goes into the query string as it is, without URL encoding.
            RestHttpResponse<bool> service = HttpService.Delete($"{urlUser}/V1/Session?DeviceId={DeviceId}", secondsEspera).Result;

            if (service.IsException)
            {
                throw service.Exception;
            }

            // Success is reported whatever body the server returned.
            return Task.FromResult(true);
        }
    }
}
