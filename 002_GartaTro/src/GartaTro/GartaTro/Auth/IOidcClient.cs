/*
 * Abstracts login, logout and token refresh behind IdentityModel.OidcClient request and result
 * types; every parameter except the refresh token is optional.
 */
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Results;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace GartaTro.Auth
{
    public interface IOidcClient
    {
        Task<LoginResult> LoginAsync(LoginRequest request = null, CancellationToken cancellationToken = default);

        Task<LogoutResult> LogoutAsync(LogoutRequest request = null, CancellationToken cancellationToken = default);

        Task<RefreshTokenResult> RefreshTokenAsync(string refreshToken, IDictionary<string, string> extraParameters = null, CancellationToken cancellationToken = default);
    }
}
