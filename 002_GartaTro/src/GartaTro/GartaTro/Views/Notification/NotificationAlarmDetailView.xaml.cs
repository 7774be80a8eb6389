/*
 * Xamarin.Forms view whose whole layout is defined in its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationAlarmDetailView : ContentView
    {
        public NotificationAlarmDetailView()
        {
            // Builds the XAML elements, compiled at build time, into this view.
            InitializeComponent();
        }
    }
}
