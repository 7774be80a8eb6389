/*
 * A cell that loads its layout from XAML and keeps the base cell's style handling unchanged.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationsViewCell : BaseViewCell
    {
        public NotificationsViewCell ()
        {
            InitializeComponent ();
        }
    }
}
