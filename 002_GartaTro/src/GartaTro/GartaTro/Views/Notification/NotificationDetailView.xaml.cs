/*
 * Code-behind for a Xamarin.Forms view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NotificationDetailView : ContentView
    {
		public NotificationDetailView()
		{
			// Builds the controls declared in the XAML, so it must run before they are used.
			InitializeComponent();
		}
	}
}
