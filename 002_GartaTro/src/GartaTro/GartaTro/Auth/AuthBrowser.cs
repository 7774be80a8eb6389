/*
 * Lets OidcClient run its interactive login through the platform web authenticator. InvokeAsync
 * opens the authorize start URL through IWebAuthFlow and waits for the callback on the
 * OIDC:RedirectUri setting. It then rebuilds a redirect URL carrying the returned properties,
 * which OidcClient parses as an ordinary browser response. A user cancel becomes a UserCancel
 * result instead of an exception.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GartaTro.Extensions;
using IdentityModel.OidcClient.Browser;
using Xamarin.Essentials;

namespace GartaTro.Auth
{
    /// <summary>
    /// Provides support for OidcClient
    /// See here for more information: https://github.com/IdentityModel/IdentityModel.OidcClient.Samples/blob/master/XamarinForms_RoadKill/RoadKill.UI/Authentication/XamarinFormsBrowser.cs
    /// and here: https://github.com/IdentityModel/IdentityModel.OidcClient.Samples/blob/master/XamarinForms_RoadKill/RoadKill.UI/Authentication/XamarinFormsOidcClient.cs
    /// </summary>
    public class AuthBrowser : IBrowser
    {
        protected IWebAuthFlow AuthFlow;
        protected IAppSettings Settings;

        public AuthBrowser(IWebAuthFlow authFlow, IAppSettings settings)
        {
            AuthFlow = authFlow;
            Settings = settings;
        }

        public async Task<BrowserResult> InvokeAsync(BrowserOptions options, CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                // The same OIDC:RedirectUri value is both the callback the authenticator waits for
                // and the base of the URL rebuilt below.
                var result = await AuthFlow.AuthenticateAsync(new Uri(options.StartUrl), new Uri(Settings["OIDC:RedirectUri"]));

                return new BrowserResult
                {
                    Response = ParseAuthenticatorResult(result)
                };
            }
            catch (OperationCanceledException ex)
            {
                // The exception message fills both Error and Response, so callers can read it
                // either way.
                return new BrowserResult
                {
                    Error = ex.Message,
                    ResultType = BrowserResultType.UserCancel,
                    Response = ex.Message
                };
            }
        }

        private string ParseAuthenticatorResult(WebAuthenticatorResult result)
        {
            // The properties are appended after '#'. A null result leaves just the redirect URI
            // followed by '#'.
            return Settings["OIDC:RedirectUri"] + '#' + result?.Properties.ToQueryString();
        }

    }
}
