/*
 * Connects the ThermaLib thermometer library on Android to the app's IDeviceService listener.
 * ThermaLib calls the overridden callbacks for new devices, finished scans, connection changes,
 * readings and disconnections. Each callback turns the library device into a ThermalDeviceModel
 * and forwards it to the listener passed to SendInstance. RegisterCallback hands this instance to
 * ThermaLib, and every forward uses ?., so events arriving before SendInstance are dropped. Public
 * methods start and stop scans, connect and disconnect, and read or change per-device settings by
 * finding a device in ThermaLib's DeviceList by Identifier.
 */
using System;
using Plugin.CurrentActivity;
using Autofac;
using Android.Bluetooth;
using System.Linq;
using System.Collections.Generic;
using GartaTro.Enums;
using UK.CO.Calbevo.Thermalib;
using GartaTro.Models;
using GartaTro.Extensions;
using GlobalConstants = GartaTro.GlobalConstants;
using static UK.CO.Calbevo.Thermalib.ThermaLib;
using GartaTro.Services;
using GartaTro.Logger;
using State = Android.Bluetooth.State;
using DeviceUnit = GartaTro.Enums.DeviceUnit;
using Newtonsoft.Json;

namespace GartaTro.Droid.Services
{
    public class ThermalDeviceService : ThermaLib.ClientCallbacksBase, IThermalDeviceService
    {
        /// <summary>
        /// ThermaLib instance fetched once for the application context; every lookup by device ID
        /// below reads its DeviceList.
        /// </summary>
        readonly UK.CO.Calbevo.Thermalib.ThermaLib mThermaLib;
        /// <summary>
        /// Device list rebuilt by PerformOnScanComplete. It is cleared and refilled in place, so
        /// the listener receives the same list object on every OnScanComplete.
        /// </summary>
        List<ThermalDeviceModel> ThermalDeviceList { get; }
        /// <summary>
        /// Set by the constructor, so it always refers to the most recently constructed service.
        /// </summary>
        internal static ThermalDeviceService CurrentInstance { get; set; }
        /// <summary>
        /// Last device reported by OnNewDevice. ToggleDeviceConnection and IsDeviceConnected act
        /// only on this device, never on one chosen by ID.
        /// </summary>
        IDevice device;
        /// <summary>
        /// Listener set by SendInstance. It stays null until then, and every forward is written as
        /// deviceService?., so events are silently skipped.
        /// </summary>
        IDeviceService deviceService;
        /// <summary>
        /// One model reused by OnDeviceNotificationReceived and OnDeviceUpdated. The listener is
        /// handed the same object each time, and the next reading overwrites its fields.
        /// </summary>
        private readonly ThermalDeviceModel thermalDeviceModel = new ThermalDeviceModel();
        /// <summary>
        /// Public delegate that starts out pointing at ExecuteBluetoothStateChanged; callers invoke
        /// it with the new adapter state.
        /// </summary>
        public Action<State> BluetoothStateChanged;
        /// <summary>
        /// Handle returned by RegisterCallbacks. DeregisterCallback needs it and resets it to null.
        /// </summary>
        Java.Lang.Object mThermaLibCallbackHandle;
        ILoggerService logService;
        public ThermalDeviceService()
        {
            // Resolving through Autofac requires App.DiContainer to be built before this
            // constructor runs; otherwise Resolve throws.
            logService = App.DiContainer.Resolve<ILoggerService>();
            // The app context comes from the current-activity plugin, so that plugin must already
            // be initialised.
            mThermaLib = ThermaLib.Instance(CrossCurrentActivity.Current.AppContext);
            ThermalDeviceList = new List<ThermalDeviceModel>();
            BluetoothStateChanged = ExecuteBluetoothStateChanged;
            CurrentInstance = this;

        }
        public override void OnDeviceReady(IDevice device, long timestamp)
        {
            if (device != null)
            {
                // PadRight(1) only changes an empty string, turning it into one space. Serial
                // "A1", name "" and address "X" therefore log as "A1 X", while non-empty parts are
                // joined with no separator.
                App.Logger.Trace(this.GetType().Name.LogEvent(GlobalConstants.EventLogConstants.DeviceNameFound, device.SerialNumber.PadRight(1) + device.DeviceName.PadRight(1) + device.DeviceAddress));
                // The base handler runs before the listener is told.
                base.OnDeviceReady(device, timestamp);
                // A fresh model is built for each ready event, so this snapshot is not shared with
                // the reading model.
                deviceService?.OnDeviceReady(new ThermalDeviceModel
                {
                    SerialNumber = device.SerialNumber,
                    DeviceIdentifier = device.Identifier,
                    DeviceAddress = device.DeviceAddress,
                    IsConnected = device.IsConnected,
                    IsReady = device.IsReady,
                });
            }
        }

        public override void OnDeviceConnectionStateChanged(IDevice device, DeviceConnectionState newState, long timestamp)
        {
            try
            {
                // The whole body sits inside the try, so a failure in the base call also stops the
                // listener from being notified.
                base.OnDeviceConnectionStateChanged(device, newState, timestamp);
                // The log arguments tolerate a null device. The initializer below does not, so a
                // null device ends in the catch and the listener is not told.
                App.Logger.Trace(this.GetType().Name.LogEvent(GlobalConstants.EventLogConstants.DeviceConnectionStateChangedCalled, device?.SerialNumber ?? string.Empty, device?.DeviceName ?? string.Empty, newState.ToString()));
                deviceService?.OnDeviceConnectionStateChanged(new ThermalDeviceModel()
                {
                    SerialNumber = device.SerialNumber,
                    DeviceAddress = device.DeviceAddress,
                    IsConnected = device.IsConnected,
                    DeviceIdentifier = device.Identifier,
                    IsReady = device.IsReady,
                    DeviceState = GetDeviceState(newState),
                });
            }
            catch (Exception ex)
            {
                logService.LogException(ex);
            }
        }

        public override void OnNewDevice(IDevice device, long timestamp)
        {
            base.OnNewDevice(device, timestamp);
            App.Logger.Trace(this.GetType().Name.LogEvent(GlobalConstants.EventLogConstants.OnNewDeviceCalled, device?.SerialNumber ?? string.Empty, device?.DeviceName ?? string.Empty));
            // Each newly discovered device replaces the remembered one.
            this.device = device;
            // The full list is rebuilt for every new device. The listener therefore gets
            // OnScanComplete once per discovery, and again when the scan ends.
            PerformOnScanComplete();
        }

        public override void OnScanComplete(int transport, ThermaLib.ScanResult scanResult, int numDevices, string errorMsg)
        {
            base.OnScanComplete(transport, scanResult, numDevices, errorMsg);
            // The scan result, device count and error message are not inspected; the list is
            // rebuilt from DeviceList whatever they hold.
            App.Logger.Trace(this.GetType().Name.LogEvent(GlobalConstants.EventLogConstants.OnScanCompleteCalled, ""));
            PerformOnScanComplete();
        }
        public override void OnDeviceNotificationReceived(IDevice p0, int p1, byte[] p2, long p3)
        {
            try
            {
                base.OnDeviceNotificationReceived(p0, p1, p2, p3);
                App.Logger.Trace(this.GetType().Name.LogEvent(GlobalConstants.EventLogConstants.OnDeviceNotificationReceivedCalled, p0?.DeviceName ?? string.Empty, p0?.SerialNumber ?? string.Empty));
                // Only the first sensor's reading is used. If there are no sensors, or the list is
                // null, the reading is 0.
                thermalDeviceModel.Reading = p0.Sensors?.FirstOrDefault()?.Reading ?? 0f;
                // The unit comes from device.Unit, not from TemperatureDisplayUnit.
                thermalDeviceModel.DeviceUnit = GetUnitType(p0);
                thermalDeviceModel.DeviceIdentifier = p0.Identifier;
                deviceService?.OnDeviceNotificationReceived(thermalDeviceModel);
            }
            catch (Exception e)
            {
                logService.LogException(e);
            }
        }

        public override void OnDeviceUpdated(IDevice p0, long p1)
        {
            try
            {
                // The reading is logged as text, falling back to "0" when the device or its
                // sensors are missing.
                App.Logger.Trace(this.GetType().Name.LogEvent(GlobalConstants.EventLogConstants.Reading, p0?.Sensors?.FirstOrDefault()?.Reading.ToString() ?? "0"));
                thermalDeviceModel.DeviceIdentifier = p0.Identifier;
                thermalDeviceModel.Reading = p0.Sensors?.FirstOrDefault()?.Reading ?? 0f;
                thermalDeviceModel.DeviceUnit = GetUnitType(p0);
                // This path also refreshes DeviceState. A later notification keeps whatever state
                // the last update wrote into the shared model.
                thermalDeviceModel.DeviceState = GetDeviceState(p0.ConnectionState);
                // Updates reach the listener through the same OnDeviceNotificationReceived method
                // as notifications.
                deviceService?.OnDeviceNotificationReceived(thermalDeviceModel);
            }
            catch (Exception ex)
            {
                logService.LogException(ex);
            }
        }

        public override void OnUnexpectedDeviceDisconnection(IDevice p0, string p1, ClientCallbacksDeviceDisconnectionReason p2, long p3)
        {
            // Logging tolerates a null device, but the initializer below dereferences p0 and there
            // is no try here.
            App.Logger.Trace(this.GetType().Name.LogEvent(GlobalConstants.EventLogConstants.UnexpectedDeviceDisconnectionCalled, p0?.DeviceName ?? string.Empty, p0?.SerialNumber ?? string.Empty));
            // IsDeviceUnexpectedlyDisconnected is set to true here. Scan-built models set it to
            // false, and other callbacks leave it at its default.
            deviceService?.OnUnexpectedDeviceDisconnection(new ThermalDeviceModel()
            {
                ThermalDeviceDisconnectionReason = GetReasonOfDisconnection(p2),
                DeviceName = p0.DeviceName,
                DeviceAddress = p0.DeviceAddress,
                SerialNumber = p0.SerialNumber,
                DeviceIdentifier = p0.Identifier,
                IsDeviceUnexpectedlyDisconnected = true,
            });
        }

        public void SendInstance(IDeviceService deviceService)
        {
            // Replaces any earlier listener. Passing null stops all forwarding.
            this.deviceService = deviceService;
        }

        public void StartDeviceScan(int scanTimeOut)
        {
            try
            {
                App.Logger.Trace(this.GetType().Name.LogEvent(GlobalConstants.EventLogConstants.DeviceScanStarted, ""));
                // scanTimeOut is passed through unchanged. Exceptions are logged rather than
                // rethrown, so the caller gets no failure signal.
                mThermaLib?.StartScanForDevices(1, scanTimeOut);
            }
            catch (Exception ex)
            {
                logService.LogException(ex);
            }
        }

        public void StopDeviceScan()
        {
            // The stop call is made only while the adapter reports enabled; otherwise nothing is
            // requested.
            if (IsBluetoothDeviceEnabled())
            {
                App.Logger.Trace(this.GetType().Name.LogEvent(GlobalConstants.EventLogConstants.StopDeviceScanCalled, ""));
                mThermaLib?.StopScanForDevices();
            }
        }

        public bool ToggleDeviceConnection()
        {
            // The test is true only for a non-null device that is disconnected. A null device
            // skips both branches and the method returns false.
            if (device?.IsConnected == false)
            {
                device.RequestConnection();
                App.Logger.Trace(this.GetType().Name.LogEvent(GlobalConstants.EventLogConstants.ConnectionStatus, device.SerialNumber.PadRight(1) + device.DeviceName.PadRight(1) + device.DeviceAddress + GlobalConstants.EventLogConstants.ConnectionRequest));
            }
            else if (device != null)
            {
                device.RequestDisconnection();
                App.Logger.Trace(this.GetType().Name.LogEvent(GlobalConstants.EventLogConstants.ConnectionStatus, device.SerialNumber.PadRight(1) + device.DeviceName.PadRight(1) + device.DeviceAddress + GlobalConstants.EventLogConstants.DisconnectionRequest));
            }
            // Reports IsConnected as read straight after the request, or false when no device has
            // been remembered.
            return device?.IsConnected ?? false;
        }

        private void PerformOnScanComplete()
        {
            try
            {
                // The list is logged as JSON before it is cleared, so this entry shows the
                // previous contents.
                App.Logger.Trace(this.GetType().Name.LogEvent(GlobalConstants.EventLogConstants.PerformScanCompleteCalled, JsonConvert.SerializeObject(ThermalDeviceList)));
                ThermalDeviceList.Clear();
                // Devices in the Unavailable state are left out. If DeviceList is null, devices is
                // null, the foreach throws, and the catch skips OnScanComplete.
                var devices = mThermaLib.DeviceList?.Where(a => a.ConnectionState != DeviceConnectionState.Unavailable).ToList();
                App.Logger.Trace(this.GetType().Name.LogEvent(GlobalConstants.EventLogConstants.PerformScanCompleteAfterFilterDeviceList, JsonConvert.SerializeObject(devices)));
                foreach (var item in devices)
                {
                    ThermalDeviceList.Add(new ThermalDeviceModel
                    {
                        DeviceName = item.DeviceName,
                        BatteryLevel = item.BatteryLevel,
                        DeviceAddress = item.DeviceAddress,
                        SerialNumber = item.SerialNumber,
                        IsConnected = item.IsConnected,
                        DeviceState = GetDeviceState(item.ConnectionState),
                        IsReady = item.IsReady,
                        Reading = item.Sensors.FirstOrDefault()?.Reading ?? 0f,
                        DeviceUnit = GetUnitType(item),
                        IsDeviceUnexpectedlyDisconnected = false,
                    });
                }
                // The listener receives the rebuilt list, which may be empty.
                deviceService?.OnScanComplete(ThermalDeviceList);
            }
            catch (Exception ex)
            {
                logService.LogException(ex);
            }
        }

        /// <summary>
        /// Maps the library's unit to the app's enum. Any value other than Celsius or Fahrenheit,
        /// for example an unset unit, becomes Unknown.
        /// </summary>
        public DeviceUnit GetUnitType(IDevice device)
        {
            if (UK.CO.Calbevo.Thermalib.DeviceUnit.Celsius == device.Unit)
            {
                return DeviceUnit.Celsius;
            }
            else if (UK.CO.Calbevo.Thermalib.DeviceUnit.Fahrenheit == device.Unit)
            {
                return DeviceUnit.Fahrenheit;
            }
            return DeviceUnit.Unknown;
        }

        /// <summary>
        /// One-to-one mapping of the four named states. Every other value, including Unavailable,
        /// becomes UnknownState.
        /// </summary>
        public DeviceState GetDeviceState(DeviceConnectionState deviceConnectionState)
        {

            if (DeviceConnectionState.Connecting == deviceConnectionState)
            {
                return DeviceState.Connecting;
            }
            else if (DeviceConnectionState.Disconnected == deviceConnectionState)
            {
                return DeviceState.Disconnected;
            }
            else if (DeviceConnectionState.Connected == deviceConnectionState)
            {
                return DeviceState.Connected;
            }
            else if (DeviceConnectionState.Disconnecting == deviceConnectionState)
            {
                return DeviceState.Disconnecting;
            }
            else
            {
                return DeviceState.UnknownState;
            }
        }

        public bool IsDeviceConnected()
        {
            try
            {
                App.Logger.Trace(this.GetType().Name.LogEvent(GlobalConstants.EventLogConstants.IsDeviceConnectedCalled, ""));
                // Comparing with a nullable state means a null device gives false, not an
                // exception.
                if (DeviceConnectionState.Connected == device?.ConnectionState)
                {
                    // Besides answering, a connected check refreshes the device and pushes a
                    // rebuilt list to the listener through OnScanComplete.
                    device?.Refresh();
                    PerformOnScanComplete();
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Maps the four named disconnection reasons one to one; anything else becomes Unknown.
        /// </summary>
        public ThermalDeviceDisconnectionReasonEnum GetReasonOfDisconnection(ClientCallbacksDeviceDisconnectionReason clientCallbacksDeviceDisconnectionReason)
        {
            if (clientCallbacksDeviceDisconnectionReason == ClientCallbacksDeviceDisconnectionReason.Shutdown)
            {
                return ThermalDeviceDisconnectionReasonEnum.Shutdown;
            }
            else if (clientCallbacksDeviceDisconnectionReason == ClientCallbacksDeviceDisconnectionReason.NoBluetooth)
            {
                return ThermalDeviceDisconnectionReasonEnum.NoBluetooth;
            }
            else if (clientCallbacksDeviceDisconnectionReason == ClientCallbacksDeviceDisconnectionReason.User)
            {
                return ThermalDeviceDisconnectionReasonEnum.User;
            }
            else if (clientCallbacksDeviceDisconnectionReason == ClientCallbacksDeviceDisconnectionReason.Unexpected)
            {
                return ThermalDeviceDisconnectionReasonEnum.Unexpected;
            }
            else
            {
                return ThermalDeviceDisconnectionReasonEnum.Unknown;
            }
        }

        public bool IsBluetoothDeviceEnabled()
        {
            // A null default adapter counts as disabled.
            var value = BluetoothAdapter.DefaultAdapter?.IsEnabled ?? false;
            App.Logger.Trace(this.GetType().Name.LogEvent(GlobalConstants.EventLogConstants.IsBluetoothDeviceEnabledCalled, value.ToString()));
            return value;
        }

        public void ExecuteBluetoothStateChanged(State bluetoothState)
        {
            App.Logger.Trace(this.GetType().Name.LogEvent(GlobalConstants.EventLogConstants.ExecuteBluetoothStateChangedCalled, bluetoothState.ToString()));
            // Scanning is stopped only for the Off state. The listener is notified for every
            // state.
            if (State.Off == bluetoothState)
            {
                StopDeviceScan();
            }
            // The listener receives the Android state as its integer value.
            deviceService?.OnBluetoothStateChanged((int)bluetoothState);
        }

        public void RegisterCallback()
        {
            // Registering again overwrites the stored handle, so DeregisterCallback can then
            // release only the latest registration.
            mThermaLibCallbackHandle = mThermaLib.RegisterCallbacks(this, "GartaTroBluetoothThermometer");
        }

        public void DeregisterCallback()
        {
            // The null check makes repeated calls harmless; after the first call the handle is
            // null.
            if (mThermaLibCallbackHandle != null)
            {
                mThermaLib.DeregisterCallbacks(mThermaLibCallbackHandle);
                mThermaLibCallbackHandle = null;
            }
        }

        public void ConnectDevice(string DeviceID, int TimeOutInSecs = 0)
        {
            // Copies DeviceList and takes the first device whose Identifier matches exactly. The
            // result is null when there is no match or the list is null.
            var device = mThermaLib.DeviceList?.ToList()?.Find(a => a.Identifier == DeviceID);
            // With no timeout, a connection is requested only for a device that is not yet
            // connected. With a timeout, it is requested whatever the current state.
            if (TimeOutInSecs == 0)
            {
                if (device != null && !device.IsConnected)
                {
                    device?.RequestConnection();
                }
            }
            else
            {
                device?.RequestConnection(TimeOutInSecs);
            }
        }

        public void DisconnectDevice(string DeviceID)
        {
            var device = mThermaLib.DeviceList?.ToList()?.Find(a => a.Identifier == DeviceID);
            // Only a connected device is asked to disconnect. An unknown ID does nothing.
            if (device != null && device.IsConnected)
            {
                device?.RequestDisconnection();
            }
        }

        public DeviceUnit GetDisplayUnit(string DeviceID)
        {
            // Reads TemperatureDisplayUnit, not Unit as GetUnitType does. A missing device leaves
            // this null, which matches neither branch.
            var displayUnit = mThermaLib.DeviceList?.ToList()?.Find(a => a.Identifier == DeviceID)?.TemperatureDisplayUnit;
            if (displayUnit == UK.CO.Calbevo.Thermalib.DeviceUnit.Fahrenheit)
            {
                return DeviceUnit.Fahrenheit;
            }
            else if (displayUnit == UK.CO.Calbevo.Thermalib.DeviceUnit.Celsius)
            {
                return DeviceUnit.Celsius;
            }
            // Returned when the device is missing or its display unit is neither Celsius nor
            // Fahrenheit.
            return DeviceUnit.Unknown;
        }

        public void SetDisplayUnit(DeviceUnit deviceUnit, string DeviceID)
        {
            var device = mThermaLib.DeviceList?.ToList()?.Find(a => a.Identifier == DeviceID);
            // An unknown ID returns without notifying the listener.
            if (device == null)
            {
                return;
            }

            // Unknown sets nothing, but the Refresh and OnDeviceUnitChanged below still run.
            switch (deviceUnit)
            {
                case DeviceUnit.Celsius:
                    device.TemperatureDisplayUnit = UK.CO.Calbevo.Thermalib.DeviceUnit.Celsius;
                    break;

                case DeviceUnit.Fahrenheit:
                    device.TemperatureDisplayUnit = UK.CO.Calbevo.Thermalib.DeviceUnit.Fahrenheit;
                    break;
            }

            device.Refresh();
            deviceService?.OnDeviceUnitChanged();
        }

        public int GetAutoOFFInterval(string DeviceID)
        {
            // GetValueOrDefault turns a missing device into 0.
            return (mThermaLib.DeviceList?.ToList()?.Find(a => a.Identifier == DeviceID)?.AutoOffInterval).GetValueOrDefault();
        }

        public void SetAutoOFFInterval(string DeviceID, double ValueInMinutes)
        {
            var device = mThermaLib.DeviceList?.ToList()?.Find(a => a.Identifier == DeviceID);

            // The interval is written only when HasFeature(1) is true; otherwise the call does
            // nothing.
            if (device != null && device.HasFeature(1))
            {
                // Convert.ToInt32 rounds to the nearest integer, with ties going to the even
                // number: 2.5 becomes 2 and 3.5 becomes 4.
                device.AutoOffInterval = Convert.ToInt32(ValueInMinutes);
            }
        }

        public int GetMeasureInterval(string DeviceID)
        {
            // Returns 0 when no device has this ID.
            return (mThermaLib.DeviceList?.ToList()?.Find(a => a.Identifier == DeviceID)?.MeasurementInterval).GetValueOrDefault();
        }

        public void SetMeasureInterval(string DeviceID, int ValueInSecs)
        {
            var device = mThermaLib.DeviceList?.ToList()?.Find(a => a.Identifier == DeviceID);
            if (device != null)
            {
                // The value is written as given, with no range check here.
                device.MeasurementInterval = ValueInSecs;
            }
        }

        public List<ThermalDeviceModel> GetDeviceList()
        {
            List<ThermalDeviceModel> deviceList = new List<ThermalDeviceModel>();

            // If mThermaLib or its DeviceList is null, the foreach throws, and there is no catch
            // in this method.
            foreach (var device in mThermaLib?.DeviceList)
            {
                // Unlike PerformOnScanComplete, Unavailable devices are kept and DeviceIdentifier
                // is set instead of SerialNumber.
                deviceList.Add(new ThermalDeviceModel
                {
                    DeviceName = device?.DeviceName,
                    BatteryLevel = device.BatteryLevel,
                    DeviceAddress = device?.DeviceAddress,
                    DeviceIdentifier = device?.Identifier,
                    IsReady = device.IsReady,
                    IsConnected = device.IsConnected,
                    Reading = device.Sensors?.FirstOrDefault()?.Reading ?? 0,
                    DeviceUnit = GetUnitType(device),
                    DeviceState = GetDeviceState(device.ConnectionState),
                });
            }
            // Returns a new list on each call, separate from ThermalDeviceList.
            return deviceList;
        }

        public void ClearDeviceList()
        {
            // Clears the collection returned by DeviceList; it does nothing when the library or
            // the list is null.
            mThermaLib?.DeviceList?.Clear();
        }
    }
}
