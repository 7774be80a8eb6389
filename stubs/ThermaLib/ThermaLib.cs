// Stand-in for the ThermaLib Bluetooth thermometer SDK (uk.co.calbevo.thermalib): the ThermaLib class the binding (004)
// lacks, with its callback base class and enums. A scan finds the simulated thermometers (SimulatedThermometer.All):
// each one not yet in DeviceList is added and reported with OnNewDevice, and OnScanComplete follows when the scan
// times out. As on Android, the SDK calls back on the main looper.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Bluetooth;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Java.Interop;

namespace UK.CO.Calbevo.Thermalib
{
    /// <summary>
    /// One shared object stands in for the SDK. It reads Bluetooth only to check that the adapter
    /// is on, and it finds devices only in the simulated list, whatever transport is asked for.
    /// </summary>
    public class ThermaLib
    {
        readonly Dictionary<Java.Lang.Object, ClientCallbacksBase> callbacks = new Dictionary<Java.Lang.Object, ClientCallbacksBase>();
        readonly Handler handler = new Handler(Looper.MainLooper);
        Timer findTimer;
        Timer completeTimer;
        int scan;

        ThermaLib()
        {
        }

        /// <summary>
        /// The context is ignored, and every call returns the same object.
        /// </summary>
        public static ThermaLib Instance(Context context)
        {
            return Current;
        }

        internal static ThermaLib Current { get; } = new ThermaLib();

        public IList<IDevice> DeviceList { get; } = new List<IDevice>();

        // One registration per callbacks object: registering it again returns its handle.
        public Java.Lang.Object RegisterCallbacks(ClientCallbacksBase clientCallbacks, string tag)
        {
            // The tag is ignored. The handle is a new plain Java object, used only as the
            // dictionary key.
            lock (callbacks)
            {
                var handle = callbacks.FirstOrDefault(c => c.Value == clientCallbacks).Key;
                if (handle == null)
                {
                    handle = new Java.Lang.Object();
                    callbacks[handle] = clientCallbacks;
                }
                return handle;
            }
        }

        public void DeregisterCallbacks(Java.Lang.Object handle)
        {
            lock (callbacks)
            {
                callbacks.Remove(handle);
            }
        }

        /// <summary>
        /// Every simulated thermometer not yet listed is found 200 ms after the start. The scan
        /// never ends early: OnScanComplete with Success comes only when timeoutSeconds run out.
        /// </summary>
        public void StartScanForDevices(int transport, int timeoutSeconds)
        {
            StopScanForDevices();
            if (!BluetoothAdapter.DefaultAdapter.IsEnabled)
            {
                Notify(c => c.OnScanComplete(transport, ScanResult.NoBluetooth, 0, "Bluetooth is off"));
                return;
            }
            var current = scan;
            findTimer = new Timer(_ => handler.Post(() =>
            {
                if (current == scan)
                {
                    FindDevices();
                }
            }), null, 200, Timeout.Infinite);
            completeTimer = new Timer(_ => handler.Post(() =>
            {
                if (current == scan)
                {
                    Notify(c => c.OnScanComplete(transport, ScanResult.Success, DeviceList.Count, null));
                }
            }), null, timeoutSeconds * 1000, Timeout.Infinite);
        }

        public void StopScanForDevices()
        {
            // Stopping sends no OnScanComplete. Bumping scan makes a timer callback that is
            // already posted to the handler do nothing.
            Interlocked.Increment(ref scan);
            findTimer?.Dispose();
            completeTimer?.Dispose();
        }

        void FindDevices()
        {
            foreach (var device in SimulatedThermometer.All.Where(d => !DeviceList.Contains(d)))
            {
                DeviceList.Add(device);
                Notify(c => c.OnNewDevice(device, Now));
            }
        }

        // Calls every registered ClientCallbacks on the main looper.
        internal void Notify(Action<ClientCallbacksBase> call)
        {
            handler.Post(() =>
            {
                List<ClientCallbacksBase> registered;
                lock (callbacks)
                {
                    registered = callbacks.Values.ToList();
                }
                foreach (var clientCallbacks in registered)
                {
                    call(clientCallbacks);
                }
            });
        }

        internal static long Now
        {
            get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
        }

        public class ClientCallbacksBase
        {
            public virtual void OnScanComplete(int transport, ScanResult scanResult, int numDevices, string errorMsg)
            {
            }

            public virtual void OnNewDevice(IDevice device, long timestamp)
            {
            }

            public virtual void OnDeviceConnectionStateChanged(IDevice device, DeviceConnectionState newState, long timestamp)
            {
            }

            public virtual void OnDeviceReady(IDevice device, long timestamp)
            {
            }

            public virtual void OnDeviceUpdated(IDevice device, long timestamp)
            {
            }

            public virtual void OnDeviceNotificationReceived(IDevice device, int notificationType, byte[] payload, long timestamp)
            {
            }

            public virtual void OnUnexpectedDeviceDisconnection(IDevice device, string message, ClientCallbacksDeviceDisconnectionReason reason, long timestamp)
            {
            }
        }

        [Register("uk/co/calbevo/thermalib/ThermaLib$ScanResult", DoNotGenerateAcw = true)]
        public sealed class ScanResult : Java.Lang.Enum
        {
            static readonly JniPeerMembers _members = new XAPeerMembers("uk/co/calbevo/thermalib/ThermaLib$ScanResult", typeof(ScanResult));

            internal ScanResult(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public static ScanResult Success
            {
                get { return Get("SUCCESS"); }
            }

            public static ScanResult NoBluetooth
            {
                get { return Get("NO_BLUETOOTH"); }
            }

            static ScanResult Get(string name)
            {
                return GetObject<ScanResult>(_members.StaticFields.GetObjectValue(name + ".Luk/co/calbevo/thermalib/ThermaLib$ScanResult;").Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        [Register("uk/co/calbevo/thermalib/ThermaLib$ClientCallbacks$DeviceDisconnectionReason", DoNotGenerateAcw = true)]
        public sealed class ClientCallbacksDeviceDisconnectionReason : Java.Lang.Enum
        {
            static readonly JniPeerMembers _members = new XAPeerMembers("uk/co/calbevo/thermalib/ThermaLib$ClientCallbacks$DeviceDisconnectionReason", typeof(ClientCallbacksDeviceDisconnectionReason));

            internal ClientCallbacksDeviceDisconnectionReason(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public static ClientCallbacksDeviceDisconnectionReason Shutdown
            {
                get { return Get("SHUTDOWN"); }
            }

            public static ClientCallbacksDeviceDisconnectionReason NoBluetooth
            {
                get { return Get("NO_BLUETOOTH"); }
            }

            public static ClientCallbacksDeviceDisconnectionReason User
            {
                get { return Get("USER"); }
            }

            public static ClientCallbacksDeviceDisconnectionReason Unexpected
            {
                get { return Get("UNEXPECTED"); }
            }

            static ClientCallbacksDeviceDisconnectionReason Get(string name)
            {
                return GetObject<ClientCallbacksDeviceDisconnectionReason>(_members.StaticFields.GetObjectValue(name + ".Luk/co/calbevo/thermalib/ThermaLib$ClientCallbacks$DeviceDisconnectionReason;").Handle, JniHandleOwnership.TransferLocalRef);
            }
        }
    }
}
