/*
 * Configures the IdentityModel OidcClient from app settings. InitOptions reads the authority,
 * client id, scope and redirect URI from the OIDC: keys, attaches the supplied IBrowser for the
 * interactive step, and hands the options to the base constructor.
 */
using IdentityModel.Client;
using IdentityModel.OidcClient;
using Policy = IdentityModel.OidcClient.Policy;
using IdentityModel.OidcClient.Browser;
using GartaTro.Extensions;

namespace GartaTro.Auth
{
    public class LocalOidcClient : OidcClient, IOidcClient
    {
        private static OidcClientOptions InitOptions(IAppSettings settings, IBrowser browser)
        {
            // HTTPS is required for discovery unless OIDC:RequireHttps says otherwise, because
            // true is passed as the fallback.
            var discoveryPolicy = new DiscoveryPolicy
            {
                RequireHttps = settings.GetBool("OIDC:RequireHttps", true)
            };

            var policy = new Policy
            {
                Discovery = discoveryPolicy
            };

            // One redirect URI serves both the login callback and the post-logout redirect.
            return new OidcClientOptions
            {
                Policy = policy,
                Authority = settings["OIDC:Authority"],
                ClientId = settings["OIDC:ClientId"],
                Scope = settings["OIDC:Scope"],
                RedirectUri = settings["OIDC:RedirectUri"],
                PostLogoutRedirectUri = settings["OIDC:RedirectUri"],
                ResponseMode = OidcClientOptions.AuthorizeResponseMode.Redirect,
                Browser = browser
            };
        }

        /// <summary>
        /// InitOptions must be static because the base-constructor argument is evaluated before the
        /// instance exists.
        /// </summary>
        public LocalOidcClient(IAppSettings settings, IBrowser browser) : base(InitOptions(settings, browser))
        {
        }
    }
}
