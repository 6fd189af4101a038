using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Alteza.Mobile.Cross.Helpers
{
    public static class PermissionHelper
    {
        /// <summary>
        /// Asks for read and write access to storage where it is not granted yet, and tells whether
        /// both are granted.
        /// </summary>
        public static async Task<bool> ConfiguratePermissions()
        {
            var read = await Permissions.CheckStatusAsync<Permissions.StorageRead>();
            if (read != PermissionStatus.Granted)
                read = await Permissions.RequestAsync<Permissions.StorageRead>();

            var write = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();
            if (write != PermissionStatus.Granted)
                write = await Permissions.RequestAsync<Permissions.StorageWrite>();

            return read == PermissionStatus.Granted && write == PermissionStatus.Granted;
        }
    }
}
