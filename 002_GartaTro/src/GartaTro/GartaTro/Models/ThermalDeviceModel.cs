/*
 * The device's identity, battery and connection fields are plain auto-properties, while state,
 * unit and reading notify on every set, so a bound view tracks only those three.
 */
using GartaTro.Enums;

namespace GartaTro.Models
{
    /// <summary>
    /// A Bluetooth thermometer as the device service reports it; state, reading and unit change while it is listed.
    /// </summary>
    public class ThermalDeviceModel : BaseNotifyPropertyChanged
    {
        private DeviceState deviceState;
        private DeviceUnit deviceUnit;
        private float reading;

        public string DeviceIdentifier { get; set; }

        public string SerialNumber { get; set; }

        public string DeviceAddress { get; set; }

        public string DeviceName { get; set; }

        public int BatteryLevel { get; set; }

        public bool IsConnected { get; set; }

        public bool IsReady { get; set; }

        public bool IsDeviceUnexpectedlyDisconnected { get; set; }

        public ThermalDeviceDisconnectionReasonEnum ThermalDeviceDisconnectionReason { get; set; }

        public DeviceState DeviceState
        {
            get => deviceState;
            set
            {
                deviceState = value;
                NotifyPropertyChanged(nameof(DeviceState));
                // DeviceStateID is computed from DeviceState, so its change has to be raised here
                // or bindings to the ID would keep showing the old number.
                NotifyPropertyChanged(nameof(DeviceStateID));
            }
        }

        /// <summary>
        /// Casts the enum to its underlying number, so a member whose value is 2 reads as 2.
        /// </summary>
        public int DeviceStateID => (int)DeviceState;

        public DeviceUnit DeviceUnit
        {
            get => deviceUnit;
            set
            {
                deviceUnit = value;
                NotifyPropertyChanged(nameof(DeviceUnit));
                NotifyPropertyChanged(nameof(DeviceUnitID));
            }
        }

        public int DeviceUnitID => (int)DeviceUnit;

        public float Reading
        {
            get => reading;
            set
            {
                reading = value;
                // Raised on every new reading, including an identical one, so a run of equal
                // values still sends notifications.
                NotifyPropertyChanged(nameof(Reading));
            }
        }
    }
}
