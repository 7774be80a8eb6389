/*
 * Binds the nested Java class SimulatedDevice$SensorParameters as a managed peer with nothing
 * beyond the peer plumbing: every overridden property answers from one static JniPeerMembers for
 * that Java class, and the only constructor takes an existing Java reference and its ownership.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace UK.CO.Calbevo.Thermalib
{
    [Register("uk/co/calbevo/thermalib/SimulatedDevice$SensorParameters", DoNotGenerateAcw = true)]
    public class SimulatedDeviceSensorParameters : Java.Lang.Object
    {
        /// <summary>
        /// class_ref, JniPeerMembers, ThresholdClass and ThresholdType all read from this one
        /// descriptor, keyed by the JNI class name and this managed type.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers("uk/co/calbevo/thermalib/SimulatedDevice$SensorParameters", typeof(UK.CO.Calbevo.Thermalib.SimulatedDeviceSensorParameters));

        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Protected, unlike SensorType's internal one, so a derived peer can pass a Java reference
        /// and its ownership through.
        /// </summary>
        protected SimulatedDeviceSensorParameters(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
