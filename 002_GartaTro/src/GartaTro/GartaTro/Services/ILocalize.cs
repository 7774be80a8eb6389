/*
 * Gets the current CultureInfo and sets the locale to a given one.
 */
using System.Globalization;

namespace GartaTro.Services
{
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();

        void SetLocale(CultureInfo ci);
    }
}
