/*
 * Sets the status bar color, with a flag for dark tint.
 */
using FormsColor = Xamarin.Forms.Color;

namespace GartaTro.Services
{
    public interface IStatusBarColorService
    {
        void SetStatusBarColor(FormsColor color, bool darkStatusBarTint);
    }
}
