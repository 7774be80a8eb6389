/*
 * Holds access and refresh tokens plus site, client and role ids; SaveTokens stores both tokens
 * together and Clear empties the store.
 */
using System.Collections.Generic;

namespace GartaTro.Auth
{
    public interface ITokenStore
    {
        string AuthenticationToken { get; }

        string RefreshToken { get; }

        int SiteId { get; }

        int ClientId { get; }

        int RoleId { get; }

        bool IsTokenValid();

        IDictionary<string, string> GetTokenData();

        void SaveTokens(string accessToken, string refreshToken);

        void Clear();
    }
}
