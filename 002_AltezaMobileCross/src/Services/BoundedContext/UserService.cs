namespace Alteza.Mobile.Cross.Services.BoundedContext
{
    using Plugin.DeviceInfo;
    using Alteza.Mobile.Infrastructure.Repositories.BoundedContext;
    using Alteza.Mobile.Model.Dto;
    using Alteza.Mobile.Model.User;
    using System;
    using System.Globalization;
    using System.Threading.Tasks;
    using Xamarin.Essentials;

    /// <summary>
    /// Thin service over the user repository; it only adds device and culture details when a
    /// session is saved.
    /// </summary>
    public class UserService : IUserService
    {
        private readonly IUserRepository userRepository;

        public UserService(IUserRepository userRepository)
        {
            this.userRepository = userRepository;
        }

        public Task<UserPermissionModel> GetPermissionAlarms(string userName)
        {
            return this.userRepository.GetPermissionAlarms(userName);
        }

        public Task<bool> SaveSessionUser(string username)
        {
            // Each field is read from the running device at call time, so the saved session
            // describes the device making the call.
            var session = new SessionDto
            {
                DeviceId = CrossDeviceInfo.Current.Id,
                Model = CrossDeviceInfo.Current.Model,
                Manufacturer = CrossDeviceInfo.Current.Manufacturer,
                Name = CrossDeviceInfo.Current.DeviceName,
                Version = CrossDeviceInfo.Current.Version,
                Platform = CrossDeviceInfo.Current.Platform.ToString(),
                Idiom = DeviceInfo.Idiom.ToString(),
                Language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName,
                UserName = username,
                Channel = "App",
            };

            return this.userRepository.SaveSessionUser(session);
        }

        /// <summary>
        /// The session is removed by device id alone, not by user name.
        /// </summary>
        public Task<bool> DeleteSessionUser(string DeviceId)
        {
            return this.userRepository.DeleteSessionUser(DeviceId);
        }
    }
}
