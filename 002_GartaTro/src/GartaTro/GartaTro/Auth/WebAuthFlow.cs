/*
 * Passes the start and callback URIs straight to the Xamarin.Essentials WebAuthenticator, as
 * AuthBrowser's IWebAuthFlow implementation.
 */
using System;
using System.Threading.Tasks;
using IdentityModel.OidcClient.Browser;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace GartaTro.Auth
{
    public class WebAuthFlow : IWebAuthFlow
    {
        public Task<WebAuthenticatorResult> AuthenticateAsync(Uri url, Uri callbackUrl)
        {
            return WebAuthenticator.AuthenticateAsync(url, callbackUrl);
        }
    }
}
