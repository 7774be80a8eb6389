/*
 * Shows settings for the view model's selected device, reloads its values each time the page
 * appears, and opens a picker when a row is tapped.
 */
using System;
using LiteDB;
using GartaTro.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views.BLEDevice
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeviceSettingsPage : InstructionBasePage
    {
        BLEDeviceSettingsViewModel viewModel;
        public DeviceSettingsPage(BLEDeviceSettingsViewModel viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            BindingContext = this.viewModel;
            // The footer's navigation requests are handled by this page.
            footerNavView.NavHandler = this;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // SelectedDevice must be set before the page appears, because its identifier is read
            // on every appearance.
            viewModel.FillValuesForDevice(viewModel.SelectedDevice.DeviceIdentifier);
        }

        void AutoOFFIntervalTapped(object sender, System.EventArgs e)
        {
            AutoIntervalPicker.Focus();
        }

        void ValueTransmssionTapped(object sender, EventArgs e)
        {
            MeasureIntervalPicker.Focus();
        }
    }
}
