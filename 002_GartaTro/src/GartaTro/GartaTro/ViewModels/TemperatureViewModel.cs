/*
 * Drives the temperature entry screen, where a reading is either typed by hand or taken from a
 * Bluetooth thermometer. The device service is handed this instance and reports back through the
 * On… callbacks: scan results, connection changes, readiness and new readings. Each reading is
 * converted to the preferred unit and written to InputText, whose setter enables Next. Appearing
 * re-registers the callbacks, and disappearing deregisters them and stops any scan.
 * SaveTempratureData stores the current text and unit through the base class.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

using GartaTro.Enums;
using GartaTro.Extensions;
using GartaTro.Locale;
using GartaTro.Models;
using GartaTro.Services;

using Xamarin.Essentials;
using Xamarin.Forms;
namespace GartaTro.ViewModels
{
    public class TemperatureViewModel : BaseInstructionViewModel, IDeviceService
    {

        private ObservableCollection<ThermalDeviceModel> thermalDevicesList;
        /// <summary>
        /// Owns device discovery and connection. Its device list is the source that
        /// ThermalDevicesList is rebuilt from.
        /// </summary>
        public IThermalDeviceService thermaldeviceService;
        private bool isListRefreshing;
        private bool isRefreshing;
        private string inputText = string.Empty;
        private ThermalDeviceModel thermalDeviceModel;
        private string temperatureUnit;
        private bool isManualTemperatureEnabled;
        private bool isBluetoothHardwareEnabled;
        private bool isMessageVisibile;
        /// <summary>
        /// Holds the integer value of the TemperatureUnit enum, so it can be compared with and
        /// converted back to that enum.
        /// </summary>
        private int temperatureType;
        private bool isNextEnable;
        private DeviceState connectionState;
        private string collectionViewStatus;

        public ICommand AppearingCommand { get; set; }

        public ICommand DisappearingCommand { get; set; }

        public ICommand ConnectDeviceCommand { get; set; }

        public ICommand RefreshCommand { get; }

        public TemperatureViewModel(ContextHolder contextHolder, IThermalDeviceService thermaldeviceService)
        {
            this.thermaldeviceService = thermaldeviceService;

            // Registers this instance with the device service straight away, as well as again on
            // every appearance.
            this.thermaldeviceService.SendInstance(this);

            // The comparison is against `!= false`, so missing preferences or a missing unit
            // choose Celsius. Any stored unit other than the Celsius key, compared without regard
            // to case, gives Fahrenheit.
            TemperatureUnit = contextHolder?.CurrentPreferences?.TemperatureType?.Equals(GlobalConstants.PreferencesKey.CelsiusUnit, StringComparison.OrdinalIgnoreCase) != false ?
                                Locale.Strings.Global_DegreeCelciusSign : Locale.Strings.Global_DegreeFarenheit;


            // Missing preferences count as manual entry being allowed.
            IsManualTemperatureEnabled = contextHolder?.CurrentPreferences?.IsManualTemperature != false;

            TemperatureType = contextHolder?.CurrentPreferences?.TemperatureType?.Equals(GlobalConstants.PreferencesKey.CelsiusUnit, StringComparison.OrdinalIgnoreCase) != false ? (int)Enums.TemperatureUnit.Celsius : (int)Enums.TemperatureUnit.Fahrenheit;

            AppearingCommand = new Command(() => PerFormOnAppear());
            ConnectDeviceCommand = new Command<ThermalDeviceModel>(ConnectDisconnectDevice);

            DisappearingCommand = new Command(() => PerformOnDisappear());

            // Must run after IsManualTemperatureEnabled is set, because both flags it computes
            // depend on that value.
            DisplayConnectivityMessage();
            RefreshCommand = new Command(ExecuteRefreshCommand);
        }

        /// <summary>
        /// This method checks if the device is active, if not it tries to connect to the device
        /// </summary>
        /// <param name="thermalDeviceModel"> device to connect to</param>
        private void ConnectDisconnectDevice(ThermalDeviceModel thermalDeviceModel)
        {
            // Connection state is read from the service's current list rather than the tapped
            // model, so the toggle follows the live state. A device the service no longer lists is
            // treated as disconnected and a connection is attempted.
            if (thermaldeviceService?.GetDeviceList().Find(a => a.DeviceIdentifier == thermalDeviceModel.DeviceIdentifier)?.IsConnected == true)
            {
                DissconnectDevice(thermalDeviceModel);
            }
            else
            {
                ConnectDevice(thermalDeviceModel);
            }
        }


        public string InputText
        {
            get { return inputText; }
            set
            {
                inputText = value;

                NotifyPropertyChanged("InputText");

                // Next follows the text: any non-empty value, typed or filled in from a reading,
                // enables it.
                IsNextEnable = !string.IsNullOrEmpty(InputText);
            }
        }
        public ObservableCollection<ThermalDeviceModel> ThermalDevicesList
        {
            get { return thermalDevicesList; }
            set
            {
                thermalDevicesList = value;

                NotifyPropertyChanged("ThermalDevicesList");


            }
        }

        public DeviceState ConnectionState
        {
            get
            {
                return connectionState;
            }
            set
            {
                connectionState = value;
                NotifyPropertyChanged("ConnectionState");
            }
        }
        public bool IsListRefreshing
        {
            get
            {
                return isListRefreshing;
            }
            set
            {
                isListRefreshing = value;
                NotifyPropertyChanged("IsListRefreshing");
            }
        }

        public int TemperatureType
        {
            get
            {
                return temperatureType;
            }
            set
            {
                temperatureType = value;
                NotifyPropertyChanged("TemperatureType");

            }
        }

        public string TemperatureUnit
        {
            get
            {
                return temperatureUnit;
            }
            set
            {
                temperatureUnit = value;
                NotifyPropertyChanged("TemperatureUnit");
            }
        }
        public bool IsManualTemperatureEnabled
        {
            get
            {
                return isManualTemperatureEnabled;
            }
            set
            {
                isManualTemperatureEnabled = value;
                NotifyPropertyChanged("IsManualTemperatureEnabled");
            }
        }

        public bool IsBluetoothHardwareEnabled
        {
            get
            {
                return isBluetoothHardwareEnabled;
            }
            set
            {
                isBluetoothHardwareEnabled = value;
                NotifyPropertyChanged("IsBluetoothHardwareEnabled");
            }
        }
        public bool IsMessageVisibile
        {
            get
            {
                return isMessageVisibile;
            }
            set
            {
                isMessageVisibile = value;

                NotifyPropertyChanged("IsMessageVisibile");
            }
        }

        public bool IsNextEnable
        {
            get
            {
                return isNextEnable;
            }
            set
            {
                isNextEnable = value;

                NotifyPropertyChanged("IsNextEnable");
            }
        }



        /// <summary>
        /// save the temprature data foods
        /// </summary>
        internal void SaveTempratureData()
        {
            // The stored int is converted back to the unit enum, so the saved record carries the
            // unit that was selected when it was saved.
            var logModule = new TempratureModel()
            {
                TempValue = InputText,
                TempType = TemperatureType.ToEnum<TemperatureUnit>()
            };
            SaveLog(logModule);
        }
        public string CollectionViewStatus
        {
            get => collectionViewStatus;
            set
            {
                collectionViewStatus = value;
                NotifyPropertyChanged("CollectionViewStatus");
            }
        }

        public bool IsRefreshing
        {
            get => isRefreshing;
            set
            {
                isRefreshing = value;
                NotifyPropertyChanged("IsRefreshing");
            }
        }

        internal void PerformOnDisappear()
        {
            // Deregisters first, so that callbacks triggered by stopping the scan are not
            // delivered to this instance.
            thermaldeviceService.DeregisterCallback();
            StopScanningDevices();
            IsRefreshing = false;
        }

        internal void PerFormOnAppear()
        {
            thermaldeviceService.SendInstance(this);
            thermaldeviceService.RegisterCallback();
            IsRefreshing = true;
        }

        private void ExecuteRefreshCommand(object obj)
        {
            StartScanning();
        }
        /// <summary>
        /// OnDeviceConnectionStateChanged method is a callback method to listen to bluetooth device state change
        /// </summary>
        /// <param name="thermalDeviceModel"></param>
        public void OnDeviceConnectionStateChanged(ThermalDeviceModel thermalDeviceModel)
        {
            // The Select lambda changes the existing items in place, and ToList is what forces it
            // to run. The result is discarded, and the collection itself is not replaced.
            ThermalDevicesList?
                .Where(a => a.DeviceIdentifier == thermalDeviceModel.DeviceIdentifier)
                .Select(a =>
                {
                    a.DeviceState = thermalDeviceModel.DeviceState;
                    a.IsReady = thermalDeviceModel.IsReady;
                    return a;
                })
                .ToList();
        }
        /// <summary>
        /// OnDeviceNotificationReceived is a callback method to listen to device reading changes
        /// </summary>
        /// <param name="thermalDeviceModel"></param>
        public void OnDeviceNotificationReceived(ThermalDeviceModel thermalDeviceModel)
        {
            if (ThermalDevicesList != null && ThermalDevicesList.Count != 0)
            {
                // The matching device is updated in place. Its reading is stored rounded to two
                // decimals, for example 21.456 becomes 21.46.
                var connectedDevice = ThermalDevicesList?
                .Where(c => c.DeviceIdentifier == thermalDeviceModel.DeviceIdentifier)
                .Select(c =>
                {
                    c.Reading = (float)Math.Round(thermalDeviceModel.Reading, 2);
                    c.DeviceUnit = thermalDeviceModel.DeviceUnit;
                    c.DeviceState = thermalDeviceModel.DeviceState;

                    return c;
                })
                .ToList().FirstOrDefault();

                // When no listed device matches, 0 is shown.
                SetDisplayReading(connectedDevice?.Reading ?? 0);
            }
        }

        /// <summary>
        /// Set the new reading in the text box after converting the reading from Celsius to the user's unit
        /// </summary>
        /// <param name="reading"> reading in Celsius </param>
        private void SetDisplayReading(double reading)
        {
            // Readings arrive in Celsius. Celsius is shown rounded to one decimal, for example
            // 21.46 shows as "21.5". Fahrenheit is converted first and then rounded the same way.
            double output = reading;
            if (TemperatureType == (int)Enums.TemperatureUnit.Celsius)
            {
                InputText = Convert.ToString(Math.Round(output, 1));
            }
            else if (TemperatureType == (int)Enums.TemperatureUnit.Fahrenheit)
            {
                output = UnitConverters.CelsiusToFahrenheit(output);
            }
            InputText = Convert.ToString(Math.Round(output, 1));
        }
        /// <summary>
        /// OnDeviceReady is a callback method to capture device ready event 
        /// </summary>
        /// <param name="thermalDeviceModel"></param>
        public void OnDeviceReady(ThermalDeviceModel thermalDeviceModel)
        {
            RefreshListData();
            // The list is rebuilt first, so the reading is looked up on the fresh objects. The
            // value shown is 0 if the device is not in the list.
            SetDisplayReading(ThermalDevicesList?.FirstOrDefault(a => a.DeviceIdentifier == thermalDeviceModel.DeviceIdentifier)?.Reading ?? 0);
        }

        /// <summary>
        /// Method to stop scanning device
        /// </summary> 
        private void StopScanningDevices()
        {
            try
            {
                // A failure while stopping the scan is logged and swallowed, so leaving the page
                // carries on with the next steps.
                thermaldeviceService.StopDeviceScan();
            }
            catch (Exception ex)
            {
                LogService.LogException(ex);
            }
        }

        /// <summary>
        /// OnUnexpectedDeviceDisconnection is a callback method when during device disconnection
        /// </summary>
        /// <param name="thermalDeviceModel"></param>
        public void OnUnexpectedDeviceDisconnection(ThermalDeviceModel thermalDeviceModel)
        {
            // Attempts a reconnect with the same identifier, passing 60 where a user-initiated
            // connect passes 0.
            thermaldeviceService?.ConnectDevice(thermalDeviceModel.DeviceIdentifier, 60);
        }

        /// <summary>
        /// Displays and hides the the connectivity message depending upon hardware connection status 
        /// </summary>
        private void DisplayConnectivityMessage()
        {
            // True only when manual entry is off and Bluetooth is off. If manual entry is allowed,
            // both flags are false and no message is shown.
            IsBluetoothHardwareEnabled = !IsManualTemperatureEnabled && !thermaldeviceService.IsBluetoothDeviceEnabled();
            IsMessageVisibile = !IsManualTemperatureEnabled;
        }

        /// <summary>
        /// OnBluetoothStateChanged is a callback method during bluetooth state change
        /// </summary>
        /// <param name="stateId"></param>
        public void OnBluetoothStateChanged(int stateId)
        {
            DisplayConnectivityMessage();
            if (stateId == (int)GlobalConstants.BluetoothState.StateOff) //if the bluetooth state is off clear the device list
            {
                // Devices found earlier cannot be reached once Bluetooth is off, so the list is
                // emptied.
                ThermalDevicesList?.Clear();
            }
        }
        /// <summary>
        /// Method to start scan and display to user result
        /// </summary> 
        public void StartScanning(int ScanTimeOut = 10)
        {
            // When Bluetooth is off no scan starts. Refreshing is cleared here because
            // OnScanComplete, which normally clears it, will not be called.
            if (thermaldeviceService.IsBluetoothDeviceEnabled())
            {
                CollectionViewStatus = Strings.Scanning_String;
                thermaldeviceService?.StartDeviceScan(ScanTimeOut);
            }
            else
            {
                CollectionViewStatus = Strings.Message_Turn_On_Bluetooth;
                IsRefreshing = false;
            }
        }
        /// <summary>
        /// Method to refresh the View components
        /// </summary> 
        private void RefreshListData()
        {
            // Replaces the whole collection with a new one built from the service, and the setter
            // notifies the view. The collection becomes null if the service or its list is null.
            ThermalDevicesList = thermaldeviceService?.GetDeviceList()?.ToObservable();

            // The "no device found" message is set only for an empty list. A null list leaves the
            // previous status text in place.
            if (ThermalDevicesList?.Count == 0)
            {
                CollectionViewStatus = Strings.No_Bluetooth_Device_Found;
            }
        }

        /// <summary>
        /// Method to disconnect device when a connected device is selected
        /// </summary> 
        /// <param name="device">Device model</param>
        private void DissconnectDevice(ThermalDeviceModel device)
        {

            thermaldeviceService?.DisconnectDevice(device.DeviceIdentifier);
        }


        /// <summary>
        /// Method to connect device when a device is selected
        /// </summary> 
        /// <param name="selectedDevice">Device model</param>
        private void ConnectDevice(ThermalDeviceModel selectedDevice)
        {
            thermaldeviceService?.ConnectDevice(selectedDevice.DeviceIdentifier, 0);
        }

        public void OnScanComplete(List<ThermalDeviceModel> thermalDeviceModel)
        {
            // The scan results passed in are ignored. The list is reloaded from the service, and
            // the refresh indicator is cleared.
            RefreshListData();
            IsRefreshing = false;
        }
        /// <summary>
        /// OnDeviceUnitChanged is a callback method to capture device Unit changed by user
        /// </summary>
        public void OnDeviceUnitChanged()
        {
            RefreshListData();
        }
    }
}
