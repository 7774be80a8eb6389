/*
 * Clears every WebView cookie through CookieManager and reports true without waiting for the
 * removal to finish.
 */
using System.Threading.Tasks;
using Android.Webkit;

namespace GartaTro.Droid.Services
{
    public class CookieStore : GartaTro.Services.ICookieStore
    {
        public Task<bool> ClearAsync()
        {
            CookieManager.Instance.RemoveAllCookies(null);
            return Task.FromResult(true);
        }
    }
}
