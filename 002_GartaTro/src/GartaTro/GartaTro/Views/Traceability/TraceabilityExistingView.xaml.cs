/*
 * Xamarin.Forms content view whose layout is built entirely from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TraceabilityExistingView : ContentView
    {
        public TraceabilityExistingView()
        {
            // Builds the XAML-declared controls; without this the view stays empty.
            InitializeComponent();
        }
    }
}
