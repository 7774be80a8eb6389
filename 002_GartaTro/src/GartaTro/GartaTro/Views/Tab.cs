/*
 * A button subclass that TabLayout lays out and styles as a tab.
 */
using Xamarin.Forms;

namespace GartaTro.Views
{
    public class Tab : Button
    {
        public Tab()
        {

        }
    }
}
