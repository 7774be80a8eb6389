using Xamarin.Forms;

namespace GartaTro.Visual
{
    public class CustomVisual : IVisual
    {
        public CustomVisual()
        {
        }
    }
}
