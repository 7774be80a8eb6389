/*
 * A ListView trigger action that clears the selected item whenever the trigger fires.
 */
using Xamarin.Forms;

namespace GartaTro.Trigger
{
    public class DeselectListViewItemAction : TriggerAction<ListView>
    {
        protected override void Invoke(ListView sender)
        {
            sender.SelectedItem = null;
        }
    }
}
