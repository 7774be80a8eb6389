// Stand-in for Android.OS and Android.Util (Mono.Android): Bundle, Build.VERSION, the main looper and the
// types the ThermaLib binding names. The main looper is the UI thread the device host runs, reached through
// Xamarin.Forms' Device dispatcher.
using System;
using Android.Runtime;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }

    public enum BuildVersionCodes
    {
        P = 28,
    }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt
            {
                get { return BuildVersionCodes.P; }
            }
        }
    }

    public sealed class Looper
    {
        public static Looper MainLooper { get; } = new Looper();
    }

    public class Handler
    {
        public Handler(Looper looper)
        {
        }

        public bool Post(Action action)
        {
            Xamarin.Forms.Device.BeginInvokeOnMainThread(action);
            return true;
        }
    }

    public sealed class ParcelUuid : Java.Lang.Object
    {
        internal ParcelUuid(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}

namespace Android.Util
{
    public class SparseArray : Java.Lang.Object
    {
        internal SparseArray(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
