// Stand-in for the thermometers the ThermaLib SDK talks to: two simulated Bluetooth LE thermometers with one probe each.
// RequestConnection goes Connecting -> Connected, then the device is ready; while connected it takes a reading every
// MeasurementInterval seconds (OnDeviceUpdated and OnDeviceNotificationReceived) of the temperature the device host
// sets with SetProbeTemperature ("probe SERIAL CELSIUS"). If Bluetooth is off the connection drops (NO_BLUETOOTH).
// Readings are in Celsius; Unit and TemperatureDisplayUnit are one setting; settings are kept as given.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Android.Bluetooth;

namespace UK.CO.Calbevo.Thermalib
{
    public class SimulatedThermometer : IDevice
    {
        internal static readonly SimulatedThermometer[] All =
        {
            new SimulatedThermometer("BlueTherm One LE", "18060101", "C0:4B:24:18:06:01", DeviceType.BtOne, 100),
            new SimulatedThermometer("Thermapen Blue", "18060202", "C0:4B:24:18:06:02", DeviceType.PenBlue, 80),
        };

        const int AutoOffFeature = 1;
        readonly object gate = new object();
        readonly List<ISensor> sensors;
        Timer timer;
        float probe = 20f;
        DeviceUnit unit = DeviceUnit.Celsius;
        int autoOffInterval;
        int measurementInterval = 1;

        SimulatedThermometer(string name, string serialNumber, string address, DeviceType deviceType, int batteryLevel)
        {
            DeviceName = name;
            SerialNumber = serialNumber;
            DeviceAddress = address;
            DeviceType = deviceType;
            BatteryLevel = batteryLevel;
            sensors = new List<ISensor> { new SimulatedProbe(this) };
        }

        // What the probe measures from now on; false when no simulated thermometer has that serial number.
        public static bool SetProbeTemperature(string serialNumber, float celsius)
        {
            var device = All.FirstOrDefault(d => d.SerialNumber == serialNumber);
            if (device != null)
            {
                device.probe = celsius;
            }
            return device != null;
        }

        public string DeviceName { get; set; }
        public string SerialNumber { get; }
        public string DeviceAddress { get; }
        public string Identifier => DeviceAddress;
        public DeviceType DeviceType { get; }
        public int BatteryLevel { get; }
        public DeviceBatteryWarningLevel BatteryWarningLevel => BatteryLevel > 50 ? DeviceBatteryWarningLevel.Full : BatteryLevel > 25 ? DeviceBatteryWarningLevel.Half : BatteryLevel > 10 ? DeviceBatteryWarningLevel.Low : DeviceBatteryWarningLevel.Critical;
        public DeviceConnectionState ConnectionState { get; private set; } = DeviceConnectionState.Available;
        public bool IsConnected => ConnectionState == DeviceConnectionState.Connected;
        public bool IsReady { get; private set; }

        public DeviceUnit Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                LastSettingsUpdateTime = ThermaLib.Now;
            }
        }

        public DeviceUnit TemperatureDisplayUnit
        {
            get { return Unit; }
            set { Unit = value; }
        }

        public int AutoOffInterval
        {
            get { return autoOffInterval; }
            set
            {
                autoOffInterval = value;
                LastSettingsUpdateTime = ThermaLib.Now;
            }
        }

        public int MeasurementInterval
        {
            get { return measurementInterval; }
            set
            {
                measurementInterval = value;
                LastSettingsUpdateTime = ThermaLib.Now;
                if (IsReady)
                {
                    timer?.Change(Period, Period);
                }
            }
        }

        // The reading timer's period in milliseconds (at least a second, whatever interval is kept).
        int Period => Math.Max(1, measurementInterval) * 1000;

        public int Features => AutoOffFeature;
        public bool AlarmSettingsAreLimits { get; set; }
        public float Emissivity { get; set; } = 0.95f;
        public int PollInterval { get; set; }
        public int TransmissionInterval { get; set; }
        public int TransportType => 1;
        public int MaxSensorCount => sensors.Count;
        public IList<ISensor> Sensors => sensors;
        public IRemoteSettings RemoteSettings => null;
        /// <summary>
        /// Fixed at -60 and never changed by UpdateRssi, whereas a real Bluetooth LE device reports
        /// its measured signal strength.
        /// </summary>
        public int Rssi => -60;
        public string ManufacturerName => "Electronic Temperature Instruments Ltd";
        public string ModelNumber => DeviceType.ToString();
        public string FirmwareRevision => "1.0.0";
        public string HardwareRevision => "1.0";
        public string SoftwareRevision => "1.0.0";
        public string ProtocolVersion => "1";
        public float HighAutoScaleValue => 300f;
        public float LowAutoScaleValue => -50f;
        public long LastSettingsUpdateTime { get; private set; }
        public long LastTransmissionTime => sensors[0].ReadingTimestamp;
        public long NextTransmissionTime => IsConnected ? LastTransmissionTime + Period : 0;

        IntPtr Android.Runtime.IJavaObject.Handle => IntPtr.Zero;

        public string Description()
        {
            return DeviceName + " " + SerialNumber;
        }

        public bool HasFeature(int feature)
        {
            return (Features & feature) == feature;
        }

        public ISensor GetSensor(int index)
        {
            return sensors[index];
        }

        public bool IsSensorEnabled(int index)
        {
            return sensors[index].Enabled;
        }

        public bool IsSupportedCommand(int command)
        {
            return false;
        }

        public void SendCommand(int command, byte[] data)
        {
            throw new NotSupportedException("The simulated thermometer takes no commands.");
        }

        public DeviceUnit GetDisplayedUnitForGenericSensorType(SensorGenericType type)
        {
            return Unit;
        }

        public void SetDisplayedUnitForGenericSensorType(SensorGenericType type, DeviceUnit unit)
        {
            Unit = unit;
        }

        public float InCurrentUnits(float celsius)
        {
            return Unit == DeviceUnit.Fahrenheit ? celsius * 9 / 5 + 32 : celsius;
        }

        public void UpdateRssi()
        {
        }

        public void Refresh()
        {
            lock (gate)
            {
                if (IsReady)
                {
                    TakeReading();
                }
            }
        }

        public void RequestConnection()
        {
            lock (gate)
            {
                if (ConnectionState == DeviceConnectionState.Connected || ConnectionState == DeviceConnectionState.Connecting)
                {
                    return;
                }
                SetState(DeviceConnectionState.Connecting);
                timer = new Timer(_ => Connect(), null, 500, Timeout.Infinite);
            }
        }

        public void RequestConnection(int timeoutSeconds)
        {
            RequestConnection();
        }

        public void RequestDisconnection()
        {
            lock (gate)
            {
                if (ConnectionState != DeviceConnectionState.Connected && ConnectionState != DeviceConnectionState.Connecting)
                {
                    return;
                }
                StopTimer();
                SetState(DeviceConnectionState.Disconnecting);
                SetState(DeviceConnectionState.Disconnected);
            }
        }

        void Connect()
        {
            lock (gate)
            {
                if (ConnectionState != DeviceConnectionState.Connecting)
                {
                    return;
                }
                StopTimer();
                if (!BluetoothAdapter.DefaultAdapter.IsEnabled)
                {
                    SetState(DeviceConnectionState.Disconnected);
                    return;
                }
                ((SimulatedProbe)sensors[0]).Measure(probe);
                SetState(DeviceConnectionState.Connected);
                IsReady = true;
                ThermaLib.Current.Notify(c => c.OnDeviceReady(this, ThermaLib.Now));
                timer = new Timer(_ => Tick(), null, Period, Period);
            }
        }

        void Tick()
        {
            lock (gate)
            {
                if (!IsConnected)
                {
                    return;
                }
                if (!BluetoothAdapter.DefaultAdapter.IsEnabled)
                {
                    StopTimer();
                    SetState(DeviceConnectionState.Disconnected);
                    ThermaLib.Current.Notify(c => c.OnUnexpectedDeviceDisconnection(this, "Bluetooth is off", ThermaLib.ClientCallbacksDeviceDisconnectionReason.NoBluetooth, ThermaLib.Now));
                    return;
                }
                TakeReading();
            }
        }

        void TakeReading()
        {
            ((SimulatedProbe)sensors[0]).Measure(probe);
            var timestamp = ThermaLib.Now;
            ThermaLib.Current.Notify(c => c.OnDeviceUpdated(this, timestamp));
            ThermaLib.Current.Notify(c => c.OnDeviceNotificationReceived(this, 0, new byte[0], timestamp));
        }

        void StopTimer()
        {
            timer?.Dispose();
            timer = null;
            IsReady = false;
        }

        void SetState(DeviceConnectionState state)
        {
            ConnectionState = state;
            ThermaLib.Current.Notify(c => c.OnDeviceConnectionStateChanged(this, state, ThermaLib.Now));
        }

        public void Dispose()
        {
        }
    }

    // The probe of a simulated thermometer. Its device is reached through ISensor only, so that serializers
    // walking a device's sensors do not come back to the device.
    public class SimulatedProbe : ISensor
    {
        readonly SimulatedThermometer device;
        float highAlarm = Sensor.NoValue;
        float lowAlarm = Sensor.NoValue;

        internal SimulatedProbe(SimulatedThermometer device)
        {
            this.device = device;
        }

        internal void Measure(float celsius)
        {
            Reading = celsius;
            ReadingTimestamp = ThermaLib.Now;
            MaxReading = MaxReading == Sensor.NoValue ? celsius : Math.Max(MaxReading, celsius);
            MinReading = MinReading == Sensor.NoValue ? celsius : Math.Min(MinReading, celsius);
        }

        IDevice ISensor.Device => device;
        public string Name { get; private set; } = "Probe";
        public int Index => 0;
        public bool Enabled { get; set; } = true;
        public SensorType Type => SensorType.InternalThermistor;
        public SensorGenericType GenericType => SensorGenericType.Temperature;
        public SensorState State => device.IsConnected ? SensorState.Ok : SensorState.Disconnected;
        public bool IsFault => false;
        public float Reading { get; private set; } = Sensor.NoValue;
        public long ReadingTimestamp { get; private set; }
        public DeviceUnit ReadingUnit => DeviceUnit.Celsius;
        public DeviceUnit DisplayUnit => device.Unit;
        public string ReadingAsDisplayed => Reading == Sensor.NoValue ? "" : InCurrentUnits(Reading).ToString("0.0", CultureInfo.InvariantCulture);
        public float MaxReading { get; private set; } = Sensor.NoValue;
        public float MinReading { get; private set; } = Sensor.NoValue;
        public float TrimValue { get; set; }
        public SensorLimitTrimUnit LimitTrimUnit => SensorLimitTrimUnit.LimitTrimUnitDegCelsius;
        public SensorRange Range => null;
        public bool IsHighAlarmEnabled { get; private set; }
        public bool IsLowAlarmEnabled { get; private set; }
        public bool IsHighAlarmBreached => IsHighAlarmEnabled && Reading != Sensor.NoValue && Reading > HighAlarm;
        public bool IsLowAlarmBreached => IsLowAlarmEnabled && Reading != Sensor.NoValue && Reading < LowAlarm;
        public bool IsHighAlarmSignalled => IsHighAlarmBreached;
        public bool IsLowAlarmSignalled => IsLowAlarmBreached;

        public float HighAlarm
        {
            get { return highAlarm; }
            set
            {
                highAlarm = value;
                IsHighAlarmEnabled = true;
            }
        }

        public float LowAlarm
        {
            get { return lowAlarm; }
            set
            {
                lowAlarm = value;
                IsLowAlarmEnabled = true;
            }
        }

        IntPtr Android.Runtime.IJavaObject.Handle => IntPtr.Zero;

        public void DisableHighAlarm()
        {
            IsHighAlarmEnabled = false;
        }

        public void DisableLowAlarm()
        {
            IsLowAlarmEnabled = false;
        }

        public float InCurrentUnits(float celsius)
        {
            return device.InCurrentUnits(celsius);
        }

        public void ResetMaxReading()
        {
            MaxReading = Reading;
        }

        public void ResetMinReading()
        {
            MinReading = Reading;
        }

        public bool SetName(string name)
        {
            Name = name;
            return true;
        }

        public void GetTrimSetDate(DeviceDateStamp date)
        {
            throw new NotSupportedException("The simulated probe keeps no trim date.");
        }

        public void SetTrimSetDate(DeviceDateStamp date)
        {
            throw new NotSupportedException("The simulated probe keeps no trim date.");
        }

        public void Dispose()
        {
        }
    }
}
