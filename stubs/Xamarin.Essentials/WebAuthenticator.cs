// Stand-in for Xamarin.Essentials: WebAuthenticator, a browser that GETs the start URL with the cookies of
// Android's cookie manager and follows the redirects until the callback URI, whose query and fragment become
// the result's Properties.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Unlike Xamarin.Essentials, which opens a browser for the user and waits for the app to be
    /// called back, this stub only follows HTTP redirects, so a page that stops without redirecting
    /// ends it with TaskCanceledException.
    /// </summary>
    public static class WebAuthenticator
    {
        public static async Task<WebAuthenticatorResult> AuthenticateAsync(Uri url, Uri callbackUrl)
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = Android.Webkit.CookieManager.Instance.Cookies, AllowAutoRedirect = false }))
            {
                while (!IsCallback(url, callbackUrl))
                {
                    using (var response = await client.GetAsync(url))
                    {
                        if ((int)response.StatusCode < 300 || (int)response.StatusCode > 399 || response.Headers.Location == null)
                        {
                            throw new TaskCanceledException($"The browser stopped at {url} ({(int)response.StatusCode}) before reaching {callbackUrl}.");
                        }

                        url = new Uri(url, response.Headers.Location);
                    }
                }
            }

            return new WebAuthenticatorResult(url);
        }

        private static bool IsCallback(Uri url, Uri callbackUrl)
        {
            return Uri.Compare(url, callbackUrl, UriComponents.SchemeAndServer | UriComponents.Path, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) == 0;
        }
    }

    public class WebAuthenticatorResult
    {
        public WebAuthenticatorResult(Uri uri)
        {
            Add(uri.Query);
            Add(uri.Fragment);
        }

        public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>();

        private void Add(string part)
        {
            foreach (var pair in part.TrimStart('?', '#').Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var index = pair.IndexOf('=');
                var key = index < 0 ? pair : pair.Substring(0, index);
                var value = index < 0 ? string.Empty : pair.Substring(index + 1);
                Properties[WebUtility.UrlDecode(key)] = WebUtility.UrlDecode(value);
            }
        }
    }
}
