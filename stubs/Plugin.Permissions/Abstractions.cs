// Stand-in for Plugin.Permissions.Abstractions: the permissions interface and status.
using System.Threading.Tasks;

namespace Plugin.Permissions.Abstractions
{
    public enum PermissionStatus
    {
        /// <summary>
        /// The real enum also has Denied, Disabled, Restricted and Unknown.
        /// </summary>
        Granted
    }

    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync<T>() where T : BasePermission, new();

        Task<PermissionStatus> RequestPermissionAsync<T>() where T : BasePermission, new();
    }
}
