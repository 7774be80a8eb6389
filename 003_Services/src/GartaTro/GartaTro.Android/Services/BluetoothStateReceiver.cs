/*
 * An Android receiver that reads the new Bluetooth state, falling back to Off, and hands it to the
 * current ThermalDeviceService callback if one exists.
 */
using Android.Bluetooth;
using Android.Content;

namespace GartaTro.Droid.Services
{
    public class BluetoothStateReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            var state = (State)intent.GetIntExtra(BluetoothAdapter.ExtraState, (int)State.Off);
            ThermalDeviceService.CurrentInstance?.BluetoothStateChanged?.Invoke(state);
        }
    }
}
