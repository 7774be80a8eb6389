/*
 * Bluetooth thermal device contract. It covers scanning with a timeout that defaults to 10,
 * Bluetooth and connection checks, and connecting and disconnecting by device id. It also reads
 * and sets the display unit, auto-off interval and measure interval, and lists or clears
 * discovered devices. SendInstance takes the IDeviceService whose callbacks, such as
 * OnScanComplete, match these operations.
 */
using GartaTro.Enums;
using GartaTro.Models;
using System.Collections.Generic;

namespace GartaTro.Services
{
    public interface IThermalDeviceService
    {
        void SendInstance(IDeviceService deviceService);

        void StartDeviceScan(int scanTimeOut = 10);

        void StopDeviceScan();

        bool ToggleDeviceConnection();

        bool IsDeviceConnected();

        bool IsBluetoothDeviceEnabled();

        void RegisterCallback();

        void DeregisterCallback();

        /// <summary>
        /// TimeOutInSecs defaults to 0 when not passed.
        /// </summary>
        void ConnectDevice(string DeviceID, int TimeOutInSecs = 0);

        void DisconnectDevice(string DeviceID);

        DeviceUnit GetDisplayUnit(string DeviceID);

        void SetDisplayUnit(DeviceUnit deviceUnit, string DeviceID);

        int GetAutoOFFInterval(string DeviceID);

        /// <summary>
        /// The setter takes a double named in minutes, while GetAutoOFFInterval returns an int.
        /// </summary>
        void SetAutoOFFInterval(string DeviceID, double ValueInMinutes);

        int GetMeasureInterval(string DeviceID);

        /// <summary>
        /// Set as an int named in seconds, the same type GetMeasureInterval returns.
        /// </summary>
        void SetMeasureInterval(string DeviceID, int ValueInSecs);

        List<ThermalDeviceModel> GetDeviceList();

        void ClearDeviceList();
    }
}
