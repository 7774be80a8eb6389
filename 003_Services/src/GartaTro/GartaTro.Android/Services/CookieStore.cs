using System.Threading.Tasks;
using Xamarin.Essentials;

namespace GartaTro.Droid.Services
{
    public class CookieStore : GartaTro.Services.ICookieStore
    {
        public Task<bool> ClearAsync()
        {
            WebAuthenticator.ClearCookies();
            return Task.FromResult(true);
        }
    }
}
