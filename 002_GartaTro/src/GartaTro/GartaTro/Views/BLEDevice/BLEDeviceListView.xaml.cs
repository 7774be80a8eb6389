/*
 * Builds its own BLEDeviceSettingsViewModel, binds to it, and handles the view model's settings
 * request by opening DeviceSettingsPage with that same view model. The two public actions start
 * and stop the thermal device service's callback and the list's refreshing around the view's
 * visibility.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GartaTro.ViewModels;
using GartaTro.Models;
using GartaTro.Services;
using Autofac;
using Autofac.Core;

namespace GartaTro.Views.BLEDevice
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BLEDeviceListView : ContentView
    {
        BLEDeviceSettingsViewModel viewModel;

        /// <summary>
        /// Nothing in this class invokes these actions, so the host must call them when the view
        /// appears and disappears.
        /// </summary>
        public Action OnAppearingAction;
        public Action OnDisappearingAction;



        public BLEDeviceListView()
        {
            InitializeComponent();

            viewModel = new BLEDeviceSettingsViewModel();

            BindingContext = viewModel;

            viewModel.GoToSettingsPageAction += ExecuteGoToSettingsPage;


            OnAppearingAction += BLEDeviceListView_OnAppearing;
            OnDisappearingAction += BLEDeviceListView_OnDisappearing;
        }

        /// <summary>
        /// selectedDevice is unused, and the settings page shares this list's view model instance.
        /// </summary>
        async void ExecuteGoToSettingsPage(ThermalDeviceModel selectedDevice)
        {
            await Navigator.GoToPageWithParametersAsync<DeviceSettingsPage>
           (new List<Parameter> {
                                new TypedParameter (typeof (BLEDeviceSettingsViewModel), viewModel) });
        }

        /// <summary>
        /// Undoes what BLEDeviceListView_OnAppearing set up.
        /// </summary>
        void BLEDeviceListView_OnDisappearing()
        {
            viewModel.ThermaldeviceService.DeregisterCallback();
            viewModel.ThermaldeviceService.StopDeviceScan();
            viewModel.IsRefreshing = false;
        }

        void BLEDeviceListView_OnAppearing()
        {
            viewModel.ThermaldeviceService.RegisterCallback();
            viewModel.IsRefreshing = true;
        }
    }
}
