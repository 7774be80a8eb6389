using Xamarin.Forms;

namespace GartaTro.Droid.Services
{
    public class StatusBarColorService : GartaTro.Services.IStatusBarColorService
    {
        public static Color StatusBarColor { get; private set; }

        public void SetStatusBarColor(Color color, bool darkStatusBarTint)
        {
            StatusBarColor = color;
        }
    }
}
