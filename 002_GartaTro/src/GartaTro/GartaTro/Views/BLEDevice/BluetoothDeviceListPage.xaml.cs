/*
 * Xamarin.Forms page that makes itself the footer's navigation handler and passes its appearing
 * and disappearing events on to the embedded device list view's optional callbacks.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views.BLEDevice
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BluetoothDeviceListPage : InstructionBasePage
    {
        public BluetoothDeviceListPage()
        {
            InitializeComponent();
            footerNavView.NavHandler = this;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs after the base handler, and does nothing if the list view has not set the
            // action.
            BLEdeivceListView.OnAppearingAction?.Invoke();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            BLEdeivceListView.OnDisappearingAction?.Invoke();
        }
    }
}
