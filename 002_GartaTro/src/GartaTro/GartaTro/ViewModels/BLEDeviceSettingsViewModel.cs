/*
 * Drives a Bluetooth thermometer screen. It lists scanned devices, toggles their connections, and
 * edits the display unit, auto-off interval and measure interval of one selected device. The
 * constructor resolves IThermalDeviceService and passes itself to it, and the IDeviceService
 * callbacks below either rebuild BLEDeviceList from the service's device list or patch readings in
 * place. ChangeBLESettingsCommand stores SelectedDevice before navigating, and the unit and picker
 * commands read its identifier, so that command has to run first. The picker lists are filled once
 * in the constructor, and FillValuesForDevice maps the service's stored values back onto those
 * list strings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Autofac;
using GartaTro.Commands;
using GartaTro.Enums;
using GartaTro.Extensions;
using GartaTro.Locale;
using GartaTro.Models;
using GartaTro.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace GartaTro.ViewModels
{
    public class BLEDeviceSettingsViewModel : BaseViewModel, IDeviceService
    {
        #region Variable Declaration
        /// <summary>
        /// Backs IsRefreshing. StartScanning clears it straight away only when Bluetooth is off;
        /// otherwise OnScanComplete clears it once the scan results arrive.
        /// </summary>
        bool isRefreshing;
        #endregion

        #region Public
        public IThermalDeviceService ThermaldeviceService;
        /// <summary>
        /// Called with the tapped device by ChangeBLESettingsCommand, after SelectedDevice and the
        /// page header have been set.
        /// </summary>
        public Action<ThermalDeviceModel> GoToSettingsPageAction;
        /// <summary>
        /// Set only by ChangeBLESettingsCommand. SetDeviceUnit and the two picker commands send
        /// their changes to this device's identifier.
        /// </summary>
        public ThermalDeviceModel SelectedDevice;
        #endregion

        #region Command
        public ICommand ConnectToDeviceCommand { get; set; }
        public ICommand ChangeBLESettingsCommand { get; set; }
        public ICommand UnitCheckChangedCommand { get; set; }
        public ICommand AutoOffIntervalPickerChangedCommand { get; set; }
        public ICommand MeasureIntervalPickerChangedCommand { get; set; }
        public ICommand DisconnectDeviceCommand { get; set; }
        #endregion

        #region Command Executor
        #region Refresh Command
        public ICommand RefreshCommand { get; }
        public bool IsRefreshing
        {
            get => isRefreshing;
            set
            {
                isRefreshing = value;
                NotifyPropertyChanged(nameof(IsRefreshing));
            }
        }
        #endregion
        #endregion

        #region Collection
        ObservableCollection<ThermalDeviceModel> bLEDeviceList;
        /// <summary>
        /// RefreshListData replaces this collection as a whole rather than editing it, so the list
        /// view redraws because of this setter's notification.
        /// </summary>
        public ObservableCollection<ThermalDeviceModel> BLEDeviceList
        {
            get => bLEDeviceList;
            set
            {
                bLEDeviceList = value;
                NotifyPropertyChanged(nameof(BLEDeviceList));
            }
        }
        #endregion
        #region Getter Setters
        /// <summary>
        /// Holds the string forms of the DeviceMeasureIntervalEnum dictionary keys.
        /// FillValuesForDevice matches CurrentMeasureInterval against these entries by exact
        /// string.
        /// </summary>
        List<string> measureInvervalList;
        public List<string> MeasureInvervalList
        {
            get => measureInvervalList;
            set
            {
                measureInvervalList = value;
                NotifyPropertyChanged(nameof(MeasureInvervalList));
            }
        }

        /// <summary>
        /// Holds auto-off intervals in minutes as strings. The service stores seconds, so the
        /// picker command multiplies by 60 and FillValuesForDevice divides by 60.
        /// </summary>
        List<string> autoOFFIntervalList;
        public List<string> AutoOFFIntervalList
        {
            get => autoOFFIntervalList;
            set
            {
                autoOFFIntervalList = value;
                NotifyPropertyChanged(nameof(AutoOFFIntervalList));
            }
        }

        string deviceSettingPageHeader { get; set; }
        public string DeviceSettingPageHeader
        {
            get => deviceSettingPageHeader;
            set
            {
                deviceSettingPageHeader = value;
                NotifyPropertyChanged(nameof(DeviceSettingPageHeader));
            }
        }

        /// <summary>
        /// Holds "0" or "1", the same index strings that UnitCheckChangedCommand parses and
        /// SetDeviceUnit maps to a unit.
        /// </summary>
        string currentDeviceUnit { get; set; }
        public string CurrentDeviceUnit
        {
            get => currentDeviceUnit;
            set
            {
                currentDeviceUnit = value;
                NotifyPropertyChanged(nameof(CurrentDeviceUnit));
            }
        }


        string currentAutoOffInterval { get; set; }
        public string CurrentAutoOffInterval
        {
            get => currentAutoOffInterval;
            set
            {
                currentAutoOffInterval = value;
                NotifyPropertyChanged(nameof(CurrentAutoOffInterval));
            }
        }


        string currentMeasureInterval { get; set; }
        public string CurrentMeasureInterval
        {
            get => currentMeasureInterval;
            set
            {
                currentMeasureInterval = value;
                NotifyPropertyChanged(nameof(CurrentMeasureInterval));
            }
        }

        /// <summary>
        /// Text shown for the list state: scanning, Bluetooth off, or no device found.
        /// </summary>
        string collectionViewStatus { get; set; }
        public string CollectionViewStatus
        {
            get => collectionViewStatus;
            set
            {
                collectionViewStatus = value;
                NotifyPropertyChanged(nameof(CollectionViewStatus));
            }
        }

        #endregion


        #region Constructor
        public BLEDeviceSettingsViewModel()
        {
            BLEDeviceList = new ObservableCollection<ThermalDeviceModel>();
            AutoOFFIntervalList = new List<string>();
            MeasureInvervalList = new List<string>();
            ThermaldeviceService = App.DiContainer.Resolve<IThermalDeviceService>();
            // Hands this instance, which implements the IDeviceService callbacks below, to the
            // service.
            ThermaldeviceService?.SendInstance(this);

            ConnectToDeviceCommand = new Command<ThermalDeviceModel>((selectedDevice) =>
            {
                ConnectDevice(selectedDevice);
            });
            UnitCheckChangedCommand = new Command<string>((unitIndex) =>
            {
                // The command parameter is the unit index as a string. SetDeviceUnit acts only on
                // 0 and 1 and ignores any other index.
                SetDeviceUnit(Convert.ToInt32(unitIndex));
            });            
            DisconnectDeviceCommand = new Command<ThermalDeviceModel>((selectedDevice) =>
            {
                DissconnectDevice(selectedDevice);
            });
            RefreshCommand = new Command(ExecuteRefreshCommand);
            // Records which device's settings are being edited before navigating, because the unit
            // and interval commands read SelectedDevice.
            ChangeBLESettingsCommand = new BlockingUIDelegateCommand<ThermalDeviceModel>(async selectedIDevice =>
            {
                SelectedDevice = selectedIDevice;
                DeviceSettingPageHeader = selectedIDevice.DeviceName;
                GoToSettingsPageAction?.Invoke(selectedIDevice);
            });
            AutoOffIntervalPickerChangedCommand = new Command<string>(value =>
            {
                // The picker value is in minutes and the service takes seconds, so choosing "5"
                // sends 300.
                ThermaldeviceService?.SetAutoOFFInterval(SelectedDevice.DeviceIdentifier, Convert.ToDouble(value) * 60);
            });
            MeasureIntervalPickerChangedCommand = new Command<string>(value =>
            {
                ThermaldeviceService?.SetMeasureInterval(SelectedDevice.DeviceIdentifier, Convert.ToInt32(value));
            });
            #region Loading Picker
            // Each auto-off enum value is mapped to its interval and stored as text. The list
            // order follows the enum list.
            EnumExtensions.GetEnumList<DeviceAutoOFFIntervalEnum>().ForEach(offintervals =>
            {
                AutoOFFIntervalList?.Add(DeviceEnumOffIntervalMapper.GetInterval(offintervals).ToString());
            });
            EnumExtensions.EnumToDictionary<DeviceMeasureIntervalEnum>().ForEach(measureintervals =>
            {
                MeasureInvervalList?.Add(measureintervals.Key.ToString());
            });
            #endregion
        }
        #endregion

        #region Scan For Device

        private void ExecuteRefreshCommand(object obj)
        {
            StartScanning(10);
        }

        /// <summary>
        /// Starts a timed device scan when Bluetooth is on. The results come back through
        /// OnScanComplete, which refreshes the list and ends the refresh spinner. When Bluetooth is
        /// off, no scan starts, so this method stops the spinner and shows the off message instead.
        /// </summary>
        public void StartScanning(int ScanTimeOut = 10)
        {
            if (ThermaldeviceService.IsBluetoothDeviceEnabled())
            {
                CollectionViewStatus = Strings.Scanning_String;
                ThermaldeviceService?.StartDeviceScan(ScanTimeOut);
            }
            else
            {
                CollectionViewStatus = Strings.Setting_Bluetooth_Off_Message;
                IsRefreshing = false;
            }
        }
        #endregion
        #region Dissconnect Device
        private void DissconnectDevice(ThermalDeviceModel device)
        {
            ThermaldeviceService?.DisconnectDevice(device.DeviceIdentifier);
        }
        #endregion
        #region SetDeviceUnit
        private void SetDeviceUnit(int unitIndex)
        {
            // Index 0 selects Celsius and index 1 selects Fahrenheit.
            if (unitIndex == 0)
            {
                ThermaldeviceService?.SetDisplayUnit(DeviceUnit.Celsius, SelectedDevice.DeviceIdentifier);
            }
            else if (unitIndex == 1)
            {
                ThermaldeviceService?.SetDisplayUnit(DeviceUnit.Fahrenheit, SelectedDevice.DeviceIdentifier);
            }
        }
        #endregion
        #region Connect Device
        /// <summary>
        /// Toggles the connection. The device is looked up again by identifier in the service's
        /// current list, so the decision uses the service's own IsConnected. A connected device is
        /// disconnected and any other device is connected.
        /// </summary>
        private void ConnectDevice(ThermalDeviceModel selectedDevice)
        {
            var deviceToConnect = ThermaldeviceService?.GetDeviceList().Find(a => a.DeviceIdentifier == selectedDevice.DeviceIdentifier);
            if (deviceToConnect.IsConnected)
            {
                ThermaldeviceService?.DisconnectDevice(deviceToConnect.DeviceIdentifier);
            }
            else
            {
                ThermaldeviceService?.ConnectDevice(deviceToConnect.DeviceIdentifier);
            }
        }
        #endregion
        #region Interface Implementation
        #region OnScanComplete
        /// <summary>
        /// Ignores the list passed in and rebuilds from the service's list, then stops the refresh
        /// spinner started by a pull or a scan.
        /// </summary>
        public void OnScanComplete(List<ThermalDeviceModel> thermalDeviceModel)
        {
            RefreshListData();
            IsRefreshing = false;
        }
        #endregion

        #region OnDeviceReady
        public void OnDeviceReady(ThermalDeviceModel thermalDeviceModel)
        {
            RefreshListData();
        }
        #endregion

        #region On Device Connection State Changed
        public void OnDeviceConnectionStateChanged(ThermalDeviceModel thermalDeviceModel)
        {
            RefreshListData();
        }
        #endregion

        #region On Device Notification Recieved
        public void OnDeviceNotificationReceived(ThermalDeviceModel thermalDeviceModel)
        {
            // Updates the matching items in place instead of rebuilding the collection. The ToList
            // call is what runs the deferred Select; without it no reading would change.
            if (BLEDeviceList?.Count != 0)
            {
                _ = BLEDeviceList.Where(c => c.DeviceIdentifier == thermalDeviceModel.DeviceIdentifier).Select(c =>
                {
                    c.Reading = GetProcessedReading(thermalDeviceModel.DeviceUnit, thermalDeviceModel.Reading);
                    c.DeviceUnit = thermalDeviceModel.DeviceUnit;
                    return c;
                }).ToList();
            }
        }

        /// <summary>
        /// Treats the reading as Celsius and converts it only when the unit is Fahrenheit, then
        /// rounds to two decimals. For example, 36.6 with Fahrenheit becomes 97.88, and 36.6 with
        /// Celsius stays 36.6.
        /// </summary>
        private float GetProcessedReading(DeviceUnit unit, float reading)
        {
            if(unit == DeviceUnit.Fahrenheit)
            {
                reading = (float)(Xamarin.Essentials.UnitConverters.CelsiusToFahrenheit(reading));
            }
            return (float)Math.Round(reading,2);
        }
        #endregion

        #region On Unexpected Device Disconnection
        public void OnUnexpectedDeviceDisconnection(ThermalDeviceModel thermalDeviceModel)
        {
        }
        #endregion

        #region On Bluetooth State Changed
        /// <summary>
        /// Rescans whatever the new state is. StartScanning itself shows the Bluetooth-off message
        /// when Bluetooth is disabled.
        /// </summary>
        public void OnBluetoothStateChanged(int stateId)
        {
            StartScanning(10);
        }
        #endregion
        #endregion

        #region Load PickerValues for a Device
        /// <summary>
        /// Sets the three picker selections from the values the service has stored for a device.
        /// Each value is matched against the list strings, so a value with no equal string leaves
        /// that selection null. For example, a stored auto-off of 300 seconds becomes 5 and selects
        /// "5".
        /// </summary>
        public void FillValuesForDevice(string DeviceID)
        {
            CurrentMeasureInterval = MeasureInvervalList.Where(a => a == ThermaldeviceService.GetMeasureInterval(DeviceID).ToString()).FirstOrDefault();
            Double _autoOffInterval = Convert.ToDouble(ThermaldeviceService.GetAutoOFFInterval(DeviceID)) / 60;
            CurrentAutoOffInterval = AutoOFFIntervalList.Where(a => a == _autoOffInterval.ToString()).FirstOrDefault();
            // Any display unit whose integer value is not 0 is shown as "1".
            CurrentDeviceUnit = ((int)ThermaldeviceService.GetDisplayUnit(DeviceID) == 0) ? "0" : "1";
        }
        #endregion

        #region Refresh Collection View
        /// <summary>
        /// Rebuilds BLEDeviceList from the service's device list, converting and rounding each
        /// reading for its unit. An empty result sets the no-device status; a non-empty result
        /// leaves the status text as it was.
        /// </summary>
        private void RefreshListData()
        {
            BLEDeviceList = ThermaldeviceService?.GetDeviceList().Select(a =>
            {
                a.Reading = GetProcessedReading(a.DeviceUnit, a.Reading);
                return a;
            }).ToObservable();
            if (BLEDeviceList?.Count == 0)
                CollectionViewStatus = Strings.No_Bluetooth_Device_Found;
        }
        #endregion

        #region Callback from Bluetooth Unit change from device side
        /// <summary>
        /// Rebuilds the list so that readings are shown in the unit the device now reports.
        /// </summary>
        public void OnDeviceUnitChanged()
        {
            RefreshListData();
        }
        #endregion
    }
}
