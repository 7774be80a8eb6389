/*
 * Sets the status bar of the activity CrossCurrentActivity holds to the given Xamarin.Forms color,
 * converted to an Android color.
 */
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace GartaTro.Droid.Services
{
    public class StatusBarColorService : GartaTro.Services.IStatusBarColorService
    {
        public void SetStatusBarColor(Color color, bool darkStatusBarTint)
        {
            CrossCurrentActivity.Current.Activity.Window.SetStatusBarColor(color.ToAndroid());
        }
    }
}
