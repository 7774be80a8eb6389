/*
 * Persists the OIDC tokens, plus three ids taken from the access token's claims, in key-value
 * preferences and answers questions about them. SaveTokens writes the expiry, both tokens and the
 * site, client and role ids, and Clear removes those same six keys. The getters read preferences
 * on every call, so they reflect the last save or clear. IsTokenValid compares the stored expiry,
 * minus a 20-second margin, with the machine clock. GetTokenData re-parses the stored access token
 * to return the same three claim values under other keys.
 */
using System;
using System.Linq;
using System.IdentityModel.Tokens.Jwt;
using System.Collections.Generic;

using Xamarin.Essentials;

using GartaTro.Logger;
using GartaTro.Core;

namespace GartaTro.Auth
{
    /// <summary>
    /// Token store provides a single location to get and manage authentication tokens for the app
    /// while performing basic valiadtion against them.
    /// </summary>
    public class TokenStore : ITokenStore
    {
        private readonly ILoggerService logService;
        private readonly IPreferences preferences;
        private readonly IMachine machine;

        /// <inheritdoc />
        public string AuthenticationToken
        {
            // Returns an empty string when nothing is stored; the refresher uses this to decide
            // whether to act at all.
            get => this.preferences.Get(GlobalConstants.PreferencesKey.AuthenticationToken, string.Empty);
        }

        /// <inheritdoc />
        public string RefreshToken
        {
            get => this.preferences.Get(GlobalConstants.PreferencesKey.RefreshToken, string.Empty);
        }

        /// <inheritdoc />
        public int SiteId
        {
            get
            {
                int siteId = 0;
                // TryParse leaves 0 on failure, so a missing key (default "0") and an unparsable
                // value both read as 0, while "7" reads as 7; ClientId and RoleId behave the same
                // way.
                int.TryParse(this.preferences.Get(GlobalConstants.PreferencesKey.SiteId, "0"), out siteId);
                return siteId;
            }
        }

        /// <inheritdoc />
        public int ClientId
        {
            get
            {
                int clientId = 0;
                int.TryParse(this.preferences.Get(GlobalConstants.PreferencesKey.ClientId, "0"), out clientId);
                return clientId;
            }
        }

        /// <inheritdoc />
        public int RoleId
        {
            get
            {
                int roleId = 0;
                int.TryParse(this.preferences.Get(GlobalConstants.PreferencesKey.RoleId, "0"), out roleId);
                return roleId;
            }
        }

        public TokenStore(Func<string, ILoggerService> logServiceFactory, IMachine machine, IPreferences preferences)
        {
            this.logService = logServiceFactory.Invoke("PCFS.TokenStore");
            this.machine = machine;
            this.preferences = preferences;
        }

        /// <inheritdoc />
        public void Clear()
        {
            // Removes exactly the keys SaveTokens writes. Afterwards both tokens read as empty,
            // the ids read as 0 and IsTokenValid returns false.
            this.logService.Trace("Clearing all token data");
            this.preferences.Remove(GlobalConstants.PreferencesKey.RefreshToken);
            this.preferences.Remove(GlobalConstants.PreferencesKey.TokenExpiryTime);
            this.preferences.Remove(GlobalConstants.PreferencesKey.AuthenticationToken);
            this.preferences.Remove(GlobalConstants.PreferencesKey.SiteId);
            this.preferences.Remove(GlobalConstants.PreferencesKey.ClientId);
            this.preferences.Remove(GlobalConstants.PreferencesKey.RoleId);
        }

        /// <inheritdoc />
        public bool IsTokenValid()
        {
            var currentTime = this.machine.CurrentDateTime;
            // With no stored expiry, the default is the current time, so the comparison below
            // fails and a missing expiry counts as expired.
            var expiryTime = this.preferences.Get(GlobalConstants.PreferencesKey.TokenExpiryTime, currentTime);
            var offsetTime = TimeSpan.FromSeconds(20);
            // The token is treated as expired 20 seconds early. For example, with an expiry of
            // 12:00:00, a current time of 11:59:45 is compared with 11:59:40; it is not earlier,
            // so the token is invalid, while at 11:59:30 it is still valid.
            return DateTime.Compare(currentTime, expiryTime - offsetTime) < 0;
        }

        /// <inheritdoc />
        public void SaveTokens(string accessToken, string refreshToken)
        {
            // Both tokens must be non-blank; otherwise nothing is written and a
            // PermissionException is thrown.
            if (string.IsNullOrWhiteSpace(accessToken) || string.IsNullOrWhiteSpace(refreshToken))
            {
                throw new PermissionException("Invalid auth or refresh token!");
            }

            // Parsing reads the token payload without checking its signature, and ValidTo comes
            // from its exp claim.
            var jwtToken = new JwtSecurityToken(accessToken);
            this.logService.Info("Access token saved with expiry of {0}", jwtToken.ValidTo);
            
            // The expiry and both tokens are written before the claim lookups below, and First
            // throws if a claim is missing, so those three values are already stored when that
            // happens.
            this.preferences.Set(GlobalConstants.PreferencesKey.TokenExpiryTime, jwtToken.ValidTo);
            this.preferences.Set(GlobalConstants.PreferencesKey.AuthenticationToken, accessToken);
            this.preferences.Set(GlobalConstants.PreferencesKey.RefreshToken, refreshToken);
            // Claim types are matched ignoring case. The first matching claim's string value is
            // stored as is, and the int getters parse it later.
            this.preferences.Set(
                GlobalConstants.PreferencesKey.SiteId,
                jwtToken.Claims.First(
                    c => string.Equals(
                        c.Type,
                        GlobalConstants.OIDC.siteIdExtension,
                        StringComparison.OrdinalIgnoreCase)).Value);
            this.preferences.Set(
                GlobalConstants.PreferencesKey.ClientId,
                jwtToken.Claims.First(
                    c => string.Equals(
                        c.Type,
                        GlobalConstants.OIDC.clientIdExtension,
                        StringComparison.OrdinalIgnoreCase)).Value);
            this.preferences.Set(
                GlobalConstants.PreferencesKey.RoleId,
                jwtToken.Claims.First(
                    c => string.Equals(
                        c.Type,
                        GlobalConstants.OIDC.roleIdExtension,
                        StringComparison.OrdinalIgnoreCase)).Value);
        }

        /// <inheritdoc />
        public IDictionary<string, string> GetTokenData()
        {
            // Expects a stored access token that carries all three claims, since First throws when
            // one is absent. The values come back under the OIDC key names rather than the claim
            // types.
            var jwtToken = new JwtSecurityToken(this.AuthenticationToken);
            var tokenData = new Dictionary<string, string>()
            {
                {
                    GlobalConstants.OIDC.SiteId,
                    jwtToken.Claims.First(
                    c => string.Equals(
                        c.Type,
                        GlobalConstants.OIDC.siteIdExtension,
                        StringComparison.OrdinalIgnoreCase)).Value
                },
                {
                    GlobalConstants.OIDC.ClientId,
                    jwtToken.Claims.First(
                    c => string.Equals(
                        c.Type,
                        GlobalConstants.OIDC.clientIdExtension,
                        StringComparison.OrdinalIgnoreCase)).Value
                },
                {
                    GlobalConstants.OIDC.RoleId,
                    jwtToken.Claims.First(
                    c => string.Equals(
                        c.Type,
                        GlobalConstants.OIDC.roleIdExtension,
                        StringComparison.OrdinalIgnoreCase)).Value
                }
            };

            return tokenData;
        }
    }
}
