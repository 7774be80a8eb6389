/*
 * Runs browser authentication from a start URL to a callback URL.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace GartaTro.Auth
{
    public interface IWebAuthFlow
    {
        Task<WebAuthenticatorResult> AuthenticateAsync(Uri url, Uri callbackUrl);
    }
}
