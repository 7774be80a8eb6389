/*
 * Exposes a Java enum to C# as a managed peer type. Each static property reads one Java enum
 * constant through JNI and wraps it in a managed object. ValueOf and Values call the Java enum's
 * static methods. All JNI lookups go through the shared static _members, which pairs the Java
 * class name with this managed type. Every JNI result is a local reference whose ownership passes
 * to the wrapper through TransferLocalRef.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace UK.CO.Calbevo.Thermalib {
	/// <summary>
	/// DoNotGenerateAcw means no Java callable wrapper is generated, so this type binds to the Java
	/// class already named in the attribute.
	/// </summary>
	[global::Android.Runtime.Register ("uk/co/calbevo/thermalib/Sensor$GenericType", DoNotGenerateAcw=true)]
	public sealed class SensorGenericType : global::Java.Lang.Enum {

		[global::Android.Runtime.Register ("ACIDITY")]
		public static UK.CO.Calbevo.Thermalib.SensorGenericType Acidity {
			get {
				// The field id is the Java field name, a dot, then the field's JNI type signature;
				// if either part does not match the Java class, the lookup fails at runtime.
				const string __id = "ACIDITY.Luk/co/calbevo/thermalib/Sensor$GenericType;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				// TransferLocalRef hands the local reference returned by GetObjectValue to the
				// wrapper, which then becomes responsible for releasing it.
				return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.SensorGenericType> (__v.Handle, transfer: JniHandleOwnership.TransferLocalRef)!;
			}
		}

		[global::Android.Runtime.Register ("HUMIDITY")]
		public static UK.CO.Calbevo.Thermalib.SensorGenericType Humidity {
			get {
				const string __id = "HUMIDITY.Luk/co/calbevo/thermalib/Sensor$GenericType;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.SensorGenericType> (__v.Handle, transfer: JniHandleOwnership.TransferLocalRef)!;
			}
		}

		[global::Android.Runtime.Register ("TEMPERATURE")]
		public static UK.CO.Calbevo.Thermalib.SensorGenericType Temperature {
			get {
				const string __id = "TEMPERATURE.Luk/co/calbevo/thermalib/Sensor$GenericType;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.SensorGenericType> (__v.Handle, transfer: JniHandleOwnership.TransferLocalRef)!;
			}
		}

		[global::Android.Runtime.Register ("UNKNOWN")]
		public static UK.CO.Calbevo.Thermalib.SensorGenericType Unknown {
			get {
				const string __id = "UNKNOWN.Luk/co/calbevo/thermalib/Sensor$GenericType;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.SensorGenericType> (__v.Handle, transfer: JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Returns the same JNI class handle as ThresholdClass, for use by other internal binding
		/// code.
		/// </summary>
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
		/// The runtime uses this constructor to wrap an existing Java object, and transfer says who
		/// owns javaReference afterwards.
		/// </summary>
		internal SensorGenericType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Because this is a static initializer, it runs before any member above reads _members.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("uk/co/calbevo/thermalib/Sensor$GenericType", typeof (SensorGenericType));

		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Luk/co/calbevo/thermalib/Sensor$GenericType;", "")]
		public static unsafe UK.CO.Calbevo.Thermalib.SensorGenericType ValueOf (string name)
		{
			// This creates a JNI local string reference, and the finally block deletes it whether
			// the call returns or throws.
			IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				// A single stack-allocated argument slot matches valueOf's one String parameter.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Luk/co/calbevo/thermalib/Sensor$GenericType;", __args);
				return global::Java.Lang.Object.GetObject<UK.CO.Calbevo.Thermalib.SensorGenericType> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		[global::Android.Runtime.Register ("values", "()[Luk/co/calbevo/thermalib/Sensor$GenericType;", "")]
		public static unsafe UK.CO.Calbevo.Thermalib.SensorGenericType[] Values ()
		{
			// Java's values() returns the constants in declaration order, and GetArray converts
			// that Java array into a managed array of wrappers, taking over its local reference.
			return (UK.CO.Calbevo.Thermalib.SensorGenericType[]) global::Android.Runtime.JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Luk/co/calbevo/thermalib/Sensor$GenericType;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (UK.CO.Calbevo.Thermalib.SensorGenericType));
		}
	}
}
