// Stand-in for Android.Webkit (Mono.Android): the cookie manager, whose cookies the browser sends (the
// WebAuthenticator stand-in in stubs/Xamarin.Essentials).
using System.Net;

namespace Android.Webkit
{
    public class CookieManager : Java.Lang.Object
    {
        public static CookieManager Instance { get; } = new CookieManager();

        internal CookieContainer Cookies { get; private set; } = new CookieContainer();

        public void RemoveAllCookies(Java.Lang.Object callback)
        {
            Cookies = new CookieContainer();
        }
    }
}
