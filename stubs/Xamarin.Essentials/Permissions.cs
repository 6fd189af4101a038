// Stand-in for Xamarin.Essentials' Permissions on Android, with the storage permissions that the
// app's share job needs. This machine has no run-time permission prompt: files are readable and
// writable, so both are granted.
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
        public abstract class BasePermission
        {
            public virtual Task<PermissionStatus> CheckStatusAsync() => Task.FromResult(PermissionStatus.Granted);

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
