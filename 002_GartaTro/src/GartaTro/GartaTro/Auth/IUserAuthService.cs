/*
 * Runs login and logout, reporting each outcome as an enum value.
 */
using GartaTro.Enums;
using System.Threading.Tasks;

namespace GartaTro.Auth
{
    public interface IUserAuthService
    {
        Task<Login> PerformLoginAsync();

        Task<Logout> PerformLogoutAsync();
    }
}
