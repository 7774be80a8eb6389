/*
 * Empty IVisual marker set as Visual on each PIN pad button.
 */
using Xamarin.Forms;


namespace MobileComponents
{
    public class CustomVisual : IVisual
    {
        public CustomVisual()
        {

        }
    }
}
