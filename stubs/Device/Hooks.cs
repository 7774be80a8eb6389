// Stand-in for the phone: what reaches the app from outside - thermometer probes, Bluetooth and network.
using System;
using Android.Bluetooth;
using UK.CO.Calbevo.Thermalib;
using Xamarin.Essentials;

namespace DeviceHost
{
    public static class Hooks
    {
        public static void Probe(string serial, double celsius)
        {
            if (!SimulatedThermometer.SetProbeTemperature(serial, (float)celsius))
            {
                throw new InvalidOperationException("no thermometer " + serial);
            }
        }

        public static void Bluetooth(bool on)
        {
            if (on)
            {
                // Android broadcasts TurningOn before On; this adapter jumps straight between On
                // and Off.
                BluetoothAdapter.DefaultAdapter.Enable();
            }
            else
            {
                BluetoothAdapter.DefaultAdapter.Disable();
            }
        }

        public static void Network(bool on)
        {
            Connectivity.NetworkAccess = on ? NetworkAccess.Internet : NetworkAccess.None;
        }
    }
}
