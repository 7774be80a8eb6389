/*
 * A plain view cell whose layout comes wholly from its XAML, loaded at construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewTraceViewCell : ViewCell
    {
        public NewTraceViewCell()
        {
            InitializeComponent();
        }
    }
}
