/*
 * Shows the settings list and hands its view model a callback that turns a selected SettingsModel
 * into navigation. Bluetooth entries open the device list page. Every other entry opens a details
 * page whose view model is built with the selected item.
 */
using System.Collections.Generic;
using Autofac;
using GartaTro.Locale;
using GartaTro.Models;
using GartaTro.Services;
using GartaTro.Trigger;
using GartaTro.ViewModels;
using GartaTro.Views.BLEDevice;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace GartaTro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : InstructionBasePage
    {
        BaseInstructionViewModel viewModel;

        public SettingsPage(SettingsViewModel viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            BindingContext = this.viewModel;
            // Footer navigation is routed through this page.
            footerNavView.NavHandler = this;

            NavTitleText = Strings.FlyoutMenu_Settings;
            // The view model can start navigation through this delegate without holding a
            // reference to the page.
            viewModel.GoToDetailsPageAction = ExecuteGoToDetailsPageAction;
        }

        async void ExecuteGoToDetailsPageAction(SettingsModel selecteditem)
        {
            if (selecteditem.SettingsType == Enums.SettingsType.Bluetooth)
            {
                await Navigator.GoToPageAsync<BluetoothDeviceListPage>(false);
            }
            else
            {
                // Autofac matches the TypedParameter to the details view model's constructor
                // argument of type SettingsModel; isModal false pushes the page normally.
                await Navigator.GoToPageWithVmAsync<SettingDetailsPage, SettingsDetailsViewModel>(new List<TypedParameter>
                {
                    new TypedParameter(typeof(SettingsModel), selecteditem)
                }, isModal: false);
            }

        }
    }
}
