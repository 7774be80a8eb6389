/*
 * Exposes three Java enum types nested in the library's Device class to C# as sealed subclasses of
 * Java.Lang.Enum, whose constants, valueOf, values and unit getters are all reached through JNI.
 * Each class owns one static JniPeerMembers instance keyed by its Java class name, and every field
 * read or method call finds its target by a "name.signature" string that must match the Java
 * declaration exactly. Java results arrive as local references that are handed to the managed
 * wrapper with TransferLocalRef. The one Java string the code creates itself is deleted in a
 * finally block. A last abstract class maps to the Java Device class itself, carries an
 * error-level Obsolete attribute and has only a private constructor.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace UK.CO.Calbevo.Thermalib {
	// Metadata.xml XPath class reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.BatteryWarningLevel']"
	[global::Android.Runtime.Register ("uk/co/calbevo/thermalib/Device$BatteryWarningLevel", DoNotGenerateAcw=true)]
	public sealed class DeviceBatteryWarningLevel : global::Java.Lang.Enum {


		// Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.BatteryWarningLevel']/field[@name='CRITICAL']"
		[Register ("CRITICAL")]
		public static global::UK.CO.Calbevo.Thermalib.DeviceBatteryWarningLevel Critical {
			// Each read goes to Java again: the static field is fetched by the "CRITICAL" name
			// plus its JNI type descriptor, and GetObject wraps the returned handle.
			// TransferLocalRef gives the local reference to the wrapper, so nothing here deletes
			// it.
			get {
				return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceBatteryWarningLevel> (_members.StaticFields.GetObjectValue ("CRITICAL.Luk/co/calbevo/thermalib/Device$BatteryWarningLevel;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.BatteryWarningLevel']/field[@name='FULL']"
		[Register ("FULL")]
		public static global::UK.CO.Calbevo.Thermalib.DeviceBatteryWarningLevel Full {
			// Same path as Critical, with only the field name in the lookup string changed; a name
			// that Java does not declare fails at the JNI lookup rather than at compile time.
			get {
				return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceBatteryWarningLevel> (_members.StaticFields.GetObjectValue ("FULL.Luk/co/calbevo/thermalib/Device$BatteryWarningLevel;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.BatteryWarningLevel']/field[@name='HALF']"
		[Register ("HALF")]
		public static global::UK.CO.Calbevo.Thermalib.DeviceBatteryWarningLevel Half {
			// The lookup key is the Java field name joined by a dot to the descriptor of the
			// enum's own class, because Java enum constants are static fields of their enum type.
			get {
				return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceBatteryWarningLevel> (_members.StaticFields.GetObjectValue ("HALF.Luk/co/calbevo/thermalib/Device$BatteryWarningLevel;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.BatteryWarningLevel']/field[@name='LOW']"
		[Register ("LOW")]
		public static global::UK.CO.Calbevo.Thermalib.DeviceBatteryWarningLevel Low {
			// Same lookup pattern for the LOW constant, fetched through the shared _members field
			// table.
			get {
				return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceBatteryWarningLevel> (_members.StaticFields.GetObjectValue ("LOW.Luk/co/calbevo/thermalib/Device$BatteryWarningLevel;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Returns the JNI class handle held by _members; the new modifier hides the inherited
		/// member, so code in this assembly that asks this type for class_ref gets
		/// Device$BatteryWarningLevel rather than the base class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the shared static _members to the Java.Lang.Object machinery, so instance calls
		/// made through the base class resolve against this Java class; the attributes only hide it
		/// from IntelliSense and the debugger.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The class handle comes from the same _members as class_ref, so the two cannot name
		/// different Java classes.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Pairs with ThresholdClass: both come from _members, so the managed type reported here is
		/// always DeviceBatteryWarningLevel, the type that _members was built with.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Only this assembly can call this constructor, so outside callers get instances only from
		/// the constant getters, ValueOf or Values. The (IntPtr, JniHandleOwnership) shape is what
		/// the runtime uses when it wraps a Java reference in this type.
		/// </summary>
		internal DeviceBatteryWarningLevel (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.BatteryWarningLevel']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Luk/co/calbevo/thermalib/Device$BatteryWarningLevel;", "")]
		public static unsafe global::UK.CO.Calbevo.Thermalib.DeviceBatteryWarningLevel ValueOf (string? name)
		{
			// Copies the C# string into a new Java string local reference, which this method owns
			// and must delete.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				// A one-slot argument buffer on the stack avoids a heap allocation; it is valid
				// only until the method returns, which covers the synchronous call below.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// Runs Java's static valueOf. By the Java enum rules, a name that matches no
				// constant (the match is exact and case-sensitive, for example "low" fails while
				// "LOW" succeeds) throws, and that exception surfaces here.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Luk/co/calbevo/thermalib/Device$BatteryWarningLevel;", __args);
				// The wrapper takes over the returned local reference; the null-forgiving operator
				// only silences the compiler's nullable warning.
				return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceBatteryWarningLevel> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Deleting in finally frees the argument reference even when valueOf throws.
				// Without it, local references would pile up in the thread's limited JNI local
				// reference table on repeated calls.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.BatteryWarningLevel']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Luk/co/calbevo/thermalib/Device$BatteryWarningLevel;", "")]
		public static unsafe global::UK.CO.Calbevo.Thermalib.DeviceBatteryWarningLevel[] Values ()
		{
			// The id joins the Java method name and its JNI signature; the leading "[" in the
			// return type marks an array of this enum.
			const string __id = "values.()[Luk/co/calbevo/thermalib/Device$BatteryWarningLevel;";
			try {
				// values takes no parameters, so no argument buffer is passed.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// GetArray builds a managed array with one wrapper per Java element and takes over
				// the array's local reference. Java's values() returns a fresh array in
				// declaration order, so callers may change the result without touching the
				// constants.
				return (global::UK.CO.Calbevo.Thermalib.DeviceBatteryWarningLevel[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::UK.CO.Calbevo.Thermalib.DeviceBatteryWarningLevel));
			} finally {
			}
		}

		/// <summary>
		/// Created once when the type is initialised and shared by every member above. The Java
		/// class name here must match the Register attribute on the class, or the field and method
		/// lookups target the wrong class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("uk/co/calbevo/thermalib/Device$BatteryWarningLevel", typeof (DeviceBatteryWarningLevel));
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.ConnectionState']"
	[global::Android.Runtime.Register ("uk/co/calbevo/thermalib/Device$ConnectionState", DoNotGenerateAcw=true)]
	public sealed class DeviceConnectionState : global::Java.Lang.Enum {


		// Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.ConnectionState']/field[@name='AVAILABLE']"
		[Register ("AVAILABLE")]
		public static global::UK.CO.Calbevo.Thermalib.DeviceConnectionState Available {
			get {
				// The same static-field lookup as the battery levels, repeated for each of the
				// nine connection-state constants; only the field name in each key differs.
				return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceConnectionState> (_members.StaticFields.GetObjectValue ("AVAILABLE.Luk/co/calbevo/thermalib/Device$ConnectionState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.ConnectionState']/field[@name='CONNECTED']"
		[Register ("CONNECTED")]
		public static global::UK.CO.Calbevo.Thermalib.DeviceConnectionState Connected {
			get {
				// Reads the CONNECTED constant; ownership of the local reference passes to the
				// returned wrapper.
				return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceConnectionState> (_members.StaticFields.GetObjectValue ("CONNECTED.Luk/co/calbevo/thermalib/Device$ConnectionState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.ConnectionState']/field[@name='CONNECTING']"
		[Register ("CONNECTING")]
		public static global::UK.CO.Calbevo.Thermalib.DeviceConnectionState Connecting {
			get {
				return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceConnectionState> (_members.StaticFields.GetObjectValue ("CONNECTING.Luk/co/calbevo/thermalib/Device$ConnectionState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.ConnectionState']/field[@name='DISCONNECTED']"
		[Register ("DISCONNECTED")]
		public static global::UK.CO.Calbevo.Thermalib.DeviceConnectionState Disconnected {
			get {
				return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceConnectionState> (_members.StaticFields.GetObjectValue ("DISCONNECTED.Luk/co/calbevo/thermalib/Device$ConnectionState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.ConnectionState']/field[@name='DISCONNECTING']"
		[Register ("DISCONNECTING")]
		public static global::UK.CO.Calbevo.Thermalib.DeviceConnectionState Disconnecting {
			get {
				return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceConnectionState> (_members.StaticFields.GetObjectValue ("DISCONNECTING.Luk/co/calbevo/thermalib/Device$ConnectionState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.ConnectionState']/field[@name='UNAVAILABLE']"
		[Register ("UNAVAILABLE")]
		public static global::UK.CO.Calbevo.Thermalib.DeviceConnectionState Unavailable {
			get {
				// Reads the UNAVAILABLE constant with the same key format: field name, a dot, then
				// the enum's type descriptor.
				return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceConnectionState> (_members.StaticFields.GetObjectValue ("UNAVAILABLE.Luk/co/calbevo/thermalib/Device$ConnectionState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.ConnectionState']/field[@name='UNKNOWN']"
		[Register ("UNKNOWN")]
		public static global::UK.CO.Calbevo.Thermalib.DeviceConnectionState Unknown {
			get {
				return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceConnectionState> (_members.StaticFields.GetObjectValue ("UNKNOWN.Luk/co/calbevo/thermalib/Device$ConnectionState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.ConnectionState']/field[@name='UNREGISTERED']"
		[Register ("UNREGISTERED")]
		public static global::UK.CO.Calbevo.Thermalib.DeviceConnectionState Unregistered {
			get {
				return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceConnectionState> (_members.StaticFields.GetObjectValue ("UNREGISTERED.Luk/co/calbevo/thermalib/Device$ConnectionState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.ConnectionState']/field[@name='UNSUPPORTED']"
		[Register ("UNSUPPORTED")]
		public static global::UK.CO.Calbevo.Thermalib.DeviceConnectionState Unsupported {
			get {
				// Reads the UNSUPPORTED constant, the last of the nine connection-state
				// properties.
				return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceConnectionState> (_members.StaticFields.GetObjectValue ("UNSUPPORTED.Luk/co/calbevo/thermalib/Device$ConnectionState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Hides the inherited member so this type reports the Device$ConnectionState class handle
		/// from _members.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers {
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
		/// The internal wrapping constructor; as with the battery levels, instances come only from
		/// Java through the getters, ValueOf or Values.
		/// </summary>
		internal DeviceConnectionState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.ConnectionState']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Luk/co/calbevo/thermalib/Device$ConnectionState;", "")]
		public static unsafe global::UK.CO.Calbevo.Thermalib.DeviceConnectionState ValueOf (string? name)
		{
			// Same steps as the battery-level ValueOf: create the Java string, call valueOf, then
			// delete the string in finally.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Luk/co/calbevo/thermalib/Device$ConnectionState;", __args);
				// An unknown or differently cased name throws from Java before this line runs, so
				// a wrapper is built only for a real constant.
				return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceConnectionState> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Releases the argument's local reference whether or not valueOf succeeded.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.ConnectionState']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Luk/co/calbevo/thermalib/Device$ConnectionState;", "")]
		public static unsafe global::UK.CO.Calbevo.Thermalib.DeviceConnectionState[] Values ()
		{
			const string __id = "values.()[Luk/co/calbevo/thermalib/Device$ConnectionState;";
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Converts the Java array into a managed array of wrappers in the order Java
				// declares the constants.
				return (global::UK.CO.Calbevo.Thermalib.DeviceConnectionState[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::UK.CO.Calbevo.Thermalib.DeviceConnectionState));
			} finally {
			}
		}

		/// <summary>
		/// Shared per-type JNI member cache; its class name has to agree with the Register
		/// attribute above.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("uk/co/calbevo/thermalib/Device$ConnectionState", typeof (DeviceConnectionState));
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.Unit']"
	[global::Android.Runtime.Register ("uk/co/calbevo/thermalib/Device$Unit", DoNotGenerateAcw=true)]
	public sealed class DeviceUnit : global::Java.Lang.Enum {


		// Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.Unit']/field[@name='CELSIUS']"
		[Register ("CELSIUS")]
		public static global::UK.CO.Calbevo.Thermalib.DeviceUnit Celsius {
			get {
				// The unit constants use the same static-field read: the field name plus the
				// Device$Unit descriptor.
				return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceUnit> (_members.StaticFields.GetObjectValue ("CELSIUS.Luk/co/calbevo/thermalib/Device$Unit;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.Unit']/field[@name='FAHRENHEIT']"
		[Register ("FAHRENHEIT")]
		public static global::UK.CO.Calbevo.Thermalib.DeviceUnit Fahrenheit {
			get {
				return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceUnit> (_members.StaticFields.GetObjectValue ("FAHRENHEIT.Luk/co/calbevo/thermalib/Device$Unit;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.Unit']/field[@name='PH']"
		[Register ("PH")]
		public static global::UK.CO.Calbevo.Thermalib.DeviceUnit Ph {
			get {
				return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceUnit> (_members.StaticFields.GetObjectValue ("PH.Luk/co/calbevo/thermalib/Device$Unit;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.Unit']/field[@name='RELATIVEHUMIDITY']"
		[Register ("RELATIVEHUMIDITY")]
		public static global::UK.CO.Calbevo.Thermalib.DeviceUnit Relativehumidity {
			get {
				// The Java field is RELATIVEHUMIDITY, and the property name keeps that single-word
				// form, capitalised only at the start.
				return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceUnit> (_members.StaticFields.GetObjectValue ("RELATIVEHUMIDITY.Luk/co/calbevo/thermalib/Device$Unit;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.Unit']/field[@name='UNKNOWN']"
		[Register ("UNKNOWN")]
		public static global::UK.CO.Calbevo.Thermalib.DeviceUnit Unknown {
			get {
				return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceUnit> (_members.StaticFields.GetObjectValue ("UNKNOWN.Luk/co/calbevo/thermalib/Device$Unit;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers {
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
		/// Instances come only from the JNI wrapping path, never from outside code.
		/// </summary>
		internal DeviceUnit (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.Unit']/method[@name='getDesc' and count(parameter)=0]"
		public unsafe string Desc {
			[Register ("getDesc", "()Ljava/lang/String;", "")]
			get {
				// The key names a getter with no parameters that returns a Java string; it is
				// called on this constant, not statically.
				const string __id = "getDesc.()Ljava/lang/String;";
				try {
					// Calls the Java method on this instance through its peer reference. Java's
					// own dispatch runs it, so a constant that overrides getDesc in Java gets its
					// override.
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					// GetString copies the Java string into a managed string and, because of
					// TransferLocalRef, deletes the local reference.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.Unit']/method[@name='getUnitString' and count(parameter)=0]"
		public unsafe string UnitString {
			[Register ("getUnitString", "()Ljava/lang/String;", "")]
			get {
				// Same instance-call path as Desc, with the getUnitString name in the key.
				const string __id = "getUnitString.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					// Converts the returned Java string and releases its local reference in one
					// step, as in Desc.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.Unit']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Luk/co/calbevo/thermalib/Device$Unit;", "")]
		public static unsafe global::UK.CO.Calbevo.Thermalib.DeviceUnit ValueOf (string? name)
		{
			// Same steps as the other ValueOf methods: a Java string is created for the call and
			// deleted in finally.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Luk/co/calbevo/thermalib/Device$Unit;", __args);
				return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceUnit> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Frees the Java string made for the name, even when valueOf throws for a name
				// that matches no constant.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.Unit']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Luk/co/calbevo/thermalib/Device$Unit;", "")]
		public static unsafe global::UK.CO.Calbevo.Thermalib.DeviceUnit[] Values ()
		{
			const string __id = "values.()[Luk/co/calbevo/thermalib/Device$Unit;";
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Returns one wrapper per unit constant, in Java declaration order.
				return (global::UK.CO.Calbevo.Thermalib.DeviceUnit[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::UK.CO.Calbevo.Thermalib.DeviceUnit));
			} finally {
			}
		}

		/// <summary>
		/// Holds this type's JNI field and method tables; the class name must match the Register
		/// attribute on DeviceUnit.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("uk/co/calbevo/thermalib/Device$Unit", typeof (DeviceUnit));
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='DeviceConsts']"
	[global::System.Obsolete ("Use the 'Device' type. This type will be removed in a future release.", true)]
	[global::Android.Runtime.Register ("uk/co/calbevo/thermalib/Device", DoNotGenerateAcw=true)]
	public abstract class DeviceConsts : global::UK.CO.Calbevo.Thermalib.Device {
		/// <summary>
		/// Private and parameterless, so no code outside this class can construct or derive from
		/// DeviceConsts. Together with the error-level Obsolete attribute, any C# use of this type
		/// fails to compile, and callers must use Device directly.
		/// </summary>
		private DeviceConsts () : base ()
		{
		}
	}
}
