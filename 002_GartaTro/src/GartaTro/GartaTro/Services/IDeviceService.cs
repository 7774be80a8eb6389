/*
 * Callbacks passed to IThermalDeviceService.SendInstance. Scan results arrive as a list;
 * readiness, connection-state changes, notifications and unexpected disconnections arrive per
 * ThermalDeviceModel; Bluetooth state arrives as an integer id; unit changes carry no arguments.
 */
using GartaTro.Models;
using System.Collections.Generic;

namespace GartaTro.Services
{
    public interface IDeviceService
    {
        void OnScanComplete(List<ThermalDeviceModel> thermalDeviceModel);

        void OnDeviceReady(ThermalDeviceModel thermalDeviceModel);

        void OnDeviceConnectionStateChanged(ThermalDeviceModel thermalDeviceModel);

        void OnDeviceNotificationReceived(ThermalDeviceModel thermalDeviceModel);

        void OnUnexpectedDeviceDisconnection(ThermalDeviceModel thermalDeviceModel);

        void OnBluetoothStateChanged(int stateId);

        void OnDeviceUnitChanged();
    }
}
