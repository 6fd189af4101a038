// Stand-in for Xamarin.Essentials' Permissions on Android, with the storage permissions that the
// app's share job needs. This machine has no run-time permission prompt: files are readable and
// writable, so both are granted unless the host of the stand-in denies them (Denied), as a user
// who refuses them in the phone's settings does.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum PermissionStatus
    {
        Denied,
        Granted
    }

    public static class Permissions
    {
        /// <summary>Set by the host: the storage permissions are refused.</summary>
        public static bool Denied { get; set; }

        public abstract class BasePermission
        {
            public virtual Task<PermissionStatus> CheckStatusAsync() => Task.FromResult(Denied ? PermissionStatus.Denied : PermissionStatus.Granted);

            public virtual Task<PermissionStatus> RequestAsync() => CheckStatusAsync();
        }

        public class StorageRead : BasePermission
        {
        }

        public class StorageWrite : BasePermission
        {
        }

        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new()
            => new TPermission().CheckStatusAsync();

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new()
            => new TPermission().RequestAsync();
    }
}
