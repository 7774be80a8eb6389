// Stand-in for Android.Bluetooth (Mono.Android): the phone's Bluetooth adapter. The device host switches it
// with Enable()/Disable() ("bluetooth on|off"); each change is broadcast as ActionStateChanged with the new
// and previous State in ExtraState/ExtraPreviousState, as Android does.
using Android.Content;

namespace Android.Bluetooth
{
    public enum State
    {
        Disconnected = 0,
        Connecting = 1,
        Connected = 2,
        Disconnecting = 3,
        Off = 10,
        TurningOn = 11,
        On = 12,
        TurningOff = 13,
    }

    public sealed class BluetoothAdapter : Java.Lang.Object
    {
        public const string ActionStateChanged = "android.bluetooth.adapter.action.STATE_CHANGED";
        public const string ExtraState = "android.bluetooth.adapter.extra.STATE";
        public const string ExtraPreviousState = "android.bluetooth.adapter.extra.PREVIOUS_STATE";

        public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter();

        public State State { get; private set; } = State.On;

        public bool IsEnabled
        {
            get { return State == State.On; }
        }

        public bool Enable()
        {
            SetState(State.On);
            return true;
        }

        public bool Disable()
        {
            SetState(State.Off);
            return true;
        }

        void SetState(State state)
        {
            var previous = State;
            if (previous == state)
            {
                return;
            }
            State = state;
            new Context().SendBroadcast(new Intent(ActionStateChanged).PutExtra(ExtraState, (int)state).PutExtra(ExtraPreviousState, (int)previous));
        }
    }
}
