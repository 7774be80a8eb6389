/*
 * Exposes the Java enum Sensor$Type to C# as a sealed peer class: its one constant,
 * InternalThermistor, is read from the Java static field on each access and wrapped through
 * Java.Lang.Object.GetObject, and every overridden property answers from one static JniPeerMembers
 * that describes that Java class.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace UK.CO.Calbevo.Thermalib {
	[global::Android.Runtime.Register ("uk/co/calbevo/thermalib/Sensor$Type", DoNotGenerateAcw=true)]
	public sealed class SensorType : global::Java.Lang.Enum {

		[global::Android.Runtime.Register ("INTERNAL_THERMISTOR")]
		public static UK.CO.Calbevo.Thermalib.SensorType InternalThermistor {
			get {
				// The id is the field name, a dot, then the field's JNI type signature, so the
				// lookup finds the static field whose type is this enum.
				const string __id = "INTERNAL_THERMISTOR.Luk/co/calbevo/thermalib/Sensor$Type;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				// TransferLocalRef hands ownership of the local reference from the field read to
				// the wrapper, so it is not deleted here; the ! only silences the nullable
				// warning.
				return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.SensorType> (__v.Handle, transfer: JniHandleOwnership.TransferLocalRef)!;
			}
		}

		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Activation constructor: GetObject builds a peer from a raw handle through this (handle,
		/// ownership) signature.
		/// </summary>
		internal SensorType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static readonly JniPeerMembers _members = new XAPeerMembers ("uk/co/calbevo/thermalib/Sensor$Type", typeof (SensorType));
	}
}
