/*
 * An Android ILocalize registered with DependencyService: it reads the UI culture, and sets both
 * the formatting culture and the UI culture, but only on the calling thread.
 */
using System.Globalization;
using System.Threading;

[assembly: Xamarin.Forms.Dependency(typeof(GartaTro.Droid.Services.Localize))]

namespace GartaTro.Droid.Services
{
    public class Localize : GartaTro.Services.ILocalize
    {
        public CultureInfo GetCurrentCultureInfo()
        {
            return CultureInfo.CurrentUICulture;
        }

        public void SetLocale(CultureInfo ci)
        {
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }
    }
}
