/*
 * Exposes Java types from the thermalib library to managed code through JNI: two Java enums (limit
 * trim unit and sensor state), a range class with float low and high fields and a unit conversion
 * method, and an abstract sensor type that holds a no-value constant. Each wrapper keeps one
 * static JniPeerMembers table keyed by its Java class name. Every property or method looks up a
 * Java member in that table by a "name.signature" string, invokes it, and wraps the returned local
 * reference in a managed peer. Enum constants are read from Java static fields on every property
 * access. Java can also call the range conversion back into a managed override through a lazily
 * created native delegate.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;
using Java.IO;
using Java.Lang;
using Java.Util;
using Java.Util.Concurrent;
using UK.CO.Calbevo.Thermalib;

namespace UK.CO.Calbevo.Thermalib
{
    /// <summary>
    /// Sealed managed peer for a Java enum. Instances are created only by the runtime through the
    /// internal constructor, when a Java reference to one of the constants is wrapped.
    /// </summary>
    [Register("uk/co/calbevo/thermalib/Sensor$LimitTrimUnit", DoNotGenerateAcw = true)]
    public sealed class SensorLimitTrimUnit : Java.Lang.Enum
    {
        /// <summary>
        /// Passes the name to Java's Enum.valueOf and wraps the constant it returns. A name that
        /// matches no constant makes Java throw, and that error surfaces as an exception here.
        /// </summary>
        [Register("valueOf", "(Ljava/lang/String;)Luk/co/calbevo/thermalib/Sensor$LimitTrimUnit;", "")]
        public static unsafe SensorLimitTrimUnit ValueOf(string name)
        {
            // The Java string is a JNI local reference owned by this method, so the finally block
            // below must delete it on both success and failure.
            var native_name = Android.Runtime.JNIEnv.NewString(name);
            try
            {
                // A one-slot argument buffer on the stack avoids a heap allocation for a single
                // call. It is only valid for the duration of this method, which is why the method
                // is unsafe.
                var __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_name);
                // The key must match the Java method name and JNI signature exactly, because the
                // lookup resolves it at run time and a mismatch fails only when the call is made.
                var __rm = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Luk/co/calbevo/thermalib/Sensor$LimitTrimUnit;", __args);
                // TransferLocalRef hands the returned local reference to the wrapper, so the
                // reference is not deleted here.
                return Java.Lang.Object.GetObject<SensorLimitTrimUnit>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Runs even when valueOf throws, so the string reference cannot leak.
                Android.Runtime.JNIEnv.DeleteLocalRef(native_name);
            }
        }

        [Register("values", "()[Luk/co/calbevo/thermalib/Sensor$LimitTrimUnit;", "")]
        public static unsafe SensorLimitTrimUnit[] Values()
        {
            // Java's values() returns a fresh array in declaration order. GetArray takes ownership
            // of the array reference and converts each element into a managed peer.
            return (SensorLimitTrimUnit[])JNIEnv.GetArray(_members.StaticMethods.InvokeObjectMethod("values.()[Luk/co/calbevo/thermalib/Sensor$LimitTrimUnit;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof(SensorLimitTrimUnit));
        }


        /// <summary>
        /// Each constant property reads the Java static field anew on every access. The key string
        /// after the property must stay identical to the Java field name.
        /// </summary>
        [Register("LIMIT_TRIM_UNIT_DEG_CELSIUS")]
        public static UK.CO.Calbevo.Thermalib.SensorLimitTrimUnit LimitTrimUnitDegCelsius
        {
            get { return Java.Lang.Object.GetObject<UK.CO.Calbevo.Thermalib.SensorLimitTrimUnit>(_members.StaticFields.GetObjectValue("LIMIT_TRIM_UNIT_DEG_CELSIUS.Luk/co/calbevo/thermalib/Sensor$LimitTrimUnit;").Handle, JniHandleOwnership.TransferLocalRef); }
        }

        [Register("LIMIT_TRIM_UNIT_DEG_FARENHEIT")]
        public static UK.CO.Calbevo.Thermalib.SensorLimitTrimUnit LimitTrimUnitDegFarenheit
        {
            // The spelling inside this key has to match the Java field exactly; the managed
            // property name can differ from it, but the key cannot.
            get { return Java.Lang.Object.GetObject<UK.CO.Calbevo.Thermalib.SensorLimitTrimUnit>(_members.StaticFields.GetObjectValue("LIMIT_TRIM_UNIT_DEG_FARENHEIT.Luk/co/calbevo/thermalib/Sensor$LimitTrimUnit;").Handle, JniHandleOwnership.TransferLocalRef); }
        }

        [Register("LIMIT_TRIM_UNIT_PERCENT_RELATIVE_HUMIDITY")]
        public static UK.CO.Calbevo.Thermalib.SensorLimitTrimUnit LimitTrimUnitPercentRelativeHumidity
        {
            get { return Java.Lang.Object.GetObject<UK.CO.Calbevo.Thermalib.SensorLimitTrimUnit>(_members.StaticFields.GetObjectValue("LIMIT_TRIM_UNIT_PERCENT_RELATIVE_HUMIDITY.Luk/co/calbevo/thermalib/Sensor$LimitTrimUnit;").Handle, JniHandleOwnership.TransferLocalRef); }
        }

        [Register("LIMIT_TRIM_UNIT_PH")]
        public static UK.CO.Calbevo.Thermalib.SensorLimitTrimUnit LimitTrimUnitPh
        {
            get { return Java.Lang.Object.GetObject<UK.CO.Calbevo.Thermalib.SensorLimitTrimUnit>(_members.StaticFields.GetObjectValue("LIMIT_TRIM_UNIT_PH.Luk/co/calbevo/thermalib/Sensor$LimitTrimUnit;").Handle, JniHandleOwnership.TransferLocalRef); }
        }

        [Register("LIMIT_TRIM_UNIT_UNKNOWN")]
        public static UK.CO.Calbevo.Thermalib.SensorLimitTrimUnit LimitTrimUnitUnknown
        {
            get { return Java.Lang.Object.GetObject<UK.CO.Calbevo.Thermalib.SensorLimitTrimUnit>(_members.StaticFields.GetObjectValue("LIMIT_TRIM_UNIT_UNKNOWN.Luk/co/calbevo/thermalib/Sensor$LimitTrimUnit;").Handle, JniHandleOwnership.TransferLocalRef); }
        }

        /// <summary>
        /// The single member table for this class. Every static method, static field and class
        /// handle lookup above goes through it, and its class name must match the Register
        /// attribute.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers("uk/co/calbevo/thermalib/Sensor$LimitTrimUnit", typeof(UK.CO.Calbevo.Thermalib.SensorLimitTrimUnit));

        /// <summary>
        /// Raw JNI handle of the Java class, taken from the member table.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Lets the base Java.Lang.Object resolve members through this class's table instead of its
        /// own.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            get { return _members; }
        }

        /// <summary>
        /// Together with ThresholdType, reports this class's Java class handle and managed type to
        /// the base class, which compares them against an instance's actual type when it dispatches
        /// calls.
        /// </summary>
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
        /// The (handle, ownership) constructor the runtime uses to wrap an existing Java enum
        /// reference. It creates no new Java object.
        /// </summary>
        internal SensorLimitTrimUnit(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    /// <summary>
    /// Not sealed, so managed subclasses can override RangeInUnits. Java calls to rangeInUnits on
    /// such an instance are then routed through the native callback below.
    /// </summary>
    [Register("uk/co/calbevo/thermalib/Sensor$Range", DoNotGenerateAcw = true)]
    public class SensorRange : Java.Lang.Object
    {


        // Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Sensor.Range']/field[@name='high']"
        [Register("high")]
        public float High
        {
            // Reads the Java float field "high" ("F" in the key) directly on every access. No
            // value is cached on the managed side.
            get
            {
                return _members.InstanceFields.GetSingleValue("high.F", this);
            }
            // Writes straight into the Java object, so any Java code holding the same object sees
            // the new value at once.
            set
            {
                _members.InstanceFields.SetValue("high.F", this, value);
            }
        }


        // Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Sensor.Range']/field[@name='low']"
        [Register("low")]
        public float Low
        {
            // Same pattern as High, but for the Java field "low".
            get
            {
                return _members.InstanceFields.GetSingleValue("low.F", this);
            }
            // Writes the Java "low" field in place. Low and high are separate calls, so nothing
            // here keeps them ordered relative to each other.
            set
            {
                _members.InstanceFields.SetValue("low.F", this, value);
            }
        }

        /// <summary>
        /// Cached callback delegate shared by all instances. It stays null until the runtime first
        /// asks for the handler.
        /// </summary>
        static Delegate cb_rangeInUnits_Luk_co_calbevo_thermalib_Device_Unit_;

        // Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Sensor.Range']/method[@name='rangeInUnits' and count(parameter)=1 and parameter[1][@type='uk.co.calbevo.thermalib.Device.Unit']]"
        [Register("rangeInUnits", "(Luk/co/calbevo/thermalib/Device$Unit;)Luk/co/calbevo/thermalib/Sensor$Range;", "GetRangeInUnits_Luk_co_calbevo_thermalib_Device_Unit_Handler")]
        public virtual unsafe global::UK.CO.Calbevo.Thermalib.SensorRange RangeInUnits(global::UK.CO.Calbevo.Thermalib.DeviceUnit unit)
        {
            // Name plus JNI signature used as the lookup key in the member table.
            const string __id = "rangeInUnits.(Luk/co/calbevo/thermalib/Device$Unit;)Luk/co/calbevo/thermalib/Sensor$Range;";
            try
            {
                var __args = stackalloc JniArgumentValue[1];
                // A null unit is sent to Java as a null reference (IntPtr.Zero). Otherwise the
                // unit's existing handle is borrowed, not copied.
                __args[0] = new JniArgumentValue((unit == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object)unit).Handle);
                // Virtual dispatch on the Java side, so a Java subclass's override of rangeInUnits
                // is the one that runs.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.SensorRange>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Keeps the unit's managed peer reachable until the Java call has returned, so its
                // handle stays valid throughout the call.
                global::System.GC.KeepAlive(unit);
            }
        }

        /// <summary>
        /// Found by name from the third argument of the Register attribute on RangeInUnits.
        /// Renaming this method breaks Java-to-managed dispatch for overrides.
        /// </summary>
        private static Delegate GetRangeInUnits_Luk_co_calbevo_thermalib_Device_Unit_Handler()
        {
            // Built on first request and reused afterwards. JNINativeWrapper wraps the callback so
            // managed exceptions are handled at the JNI boundary.
            if (cb_rangeInUnits_Luk_co_calbevo_thermalib_Device_Unit_ == null)
                cb_rangeInUnits_Luk_co_calbevo_thermalib_Device_Unit_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_RangeInUnits_Luk_co_calbevo_thermalib_Device_Unit_);
            return cb_rangeInUnits_Luk_co_calbevo_thermalib_Device_Unit_;
        }

        /// <summary>
        /// Entry point when Java invokes rangeInUnits on an object whose managed type overrides it.
        /// It wraps the incoming this and unit with DoNotTransfer because JNI still owns those
        /// references, then calls the virtual managed method.
        /// </summary>
        private static IntPtr n_RangeInUnits_Luk_co_calbevo_thermalib_Device_Unit_(IntPtr jnienv, IntPtr native__this, IntPtr native_unit)
        {
            global::UK.CO.Calbevo.Thermalib.SensorRange __this = global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.SensorRange>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::UK.CO.Calbevo.Thermalib.DeviceUnit unit = global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceUnit>(native_unit, JniHandleOwnership.DoNotTransfer);
            // Converts the managed result into a new local reference that Java takes ownership of
            // as the return value.
            return JNIEnv.ToLocalJniHandle(__this.RangeInUnits(unit));
        }

        /// <summary>
        /// Member table for the Java range class. The instance field accessors, the rangeInUnits
        /// invocation and the class handle all resolve through it.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers("uk/co/calbevo/thermalib/Sensor$Range", typeof(UK.CO.Calbevo.Thermalib.SensorRange));

        /// <summary>
        /// Raw JNI class handle for the range class.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Points the base class at this class's member table.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            get { return _members; }
        }

        /// <summary>
        /// The class handle the base class compares with an instance's runtime class when it
        /// decides how to dispatch calls.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// The managed counterpart of ThresholdClass, used for the same comparison against the
        /// instance's managed type.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Protected, so subclasses can also wrap an existing Java reference. Ownership follows the
        /// transfer argument.
        /// </summary>
        protected SensorRange(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    /// <summary>
    /// Sealed peer for the Java sensor state enum, with six constants exposed as static properties.
    /// </summary>
    [Register("uk/co/calbevo/thermalib/Sensor$State", DoNotGenerateAcw = true)]
    public sealed class SensorState : Java.Lang.Enum
    {
        /// <summary>
        /// Same valueOf pattern as the limit trim unit. An unrecognised name raises the Java error
        /// as an exception.
        /// </summary>
        [Register("valueOf", "(Ljava/lang/String;)Luk/co/calbevo/thermalib/Sensor$State;", "")]
        public static unsafe SensorState ValueOf(string name)
        {
            // Local string reference, released in the finally block below.
            var native_name = Android.Runtime.JNIEnv.NewString(name);
            try
            {
                var __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_name);
                // The key carries the full JNI signature, including the nested-class name with
                // "$".
                var __rm = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Luk/co/calbevo/thermalib/Sensor$State;", __args);
                // Takes ownership of the returned constant's local reference.
                return Java.Lang.Object.GetObject<SensorState>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Deletes the string reference whether or not valueOf succeeded.
                Android.Runtime.JNIEnv.DeleteLocalRef(native_name);
            }
        }

        /// <summary>
        /// Returns the six states in Java declaration order as a fresh managed array.
        /// </summary>
        [Register("values", "()[Luk/co/calbevo/thermalib/Sensor$State;", "")]
        public static unsafe SensorState[] Values()
        {
            return (SensorState[])JNIEnv.GetArray(_members.StaticMethods.InvokeObjectMethod("values.()[Luk/co/calbevo/thermalib/Sensor$State;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof(SensorState));
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Sensor.State']/field[@name='CONNECTING']"
        [Register("CONNECTING")]
        public static UK.CO.Calbevo.Thermalib.SensorState Connecting
        {
            // Each state property fetches its Java static field on every call, like the limit trim
            // constants.
            get { return Java.Lang.Object.GetObject<UK.CO.Calbevo.Thermalib.SensorState>(_members.StaticFields.GetObjectValue("CONNECTING.Luk/co/calbevo/thermalib/Sensor$State;").Handle, JniHandleOwnership.TransferLocalRef); }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Sensor.State']/field[@name='DISABLED']"
        [Register("DISABLED")]
        public static UK.CO.Calbevo.Thermalib.SensorState Disabled
        {
            get { return Java.Lang.Object.GetObject<UK.CO.Calbevo.Thermalib.SensorState>(_members.StaticFields.GetObjectValue("DISABLED.Luk/co/calbevo/thermalib/Sensor$State;").Handle, JniHandleOwnership.TransferLocalRef); }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Sensor.State']/field[@name='DISCONNECTED']"
        [Register("DISCONNECTED")]
        public static UK.CO.Calbevo.Thermalib.SensorState Disconnected
        {
            get { return Java.Lang.Object.GetObject<UK.CO.Calbevo.Thermalib.SensorState>(_members.StaticFields.GetObjectValue("DISCONNECTED.Luk/co/calbevo/thermalib/Sensor$State;").Handle, JniHandleOwnership.TransferLocalRef); }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Sensor.State']/field[@name='FAULT']"
        [Register("FAULT")]
        public static UK.CO.Calbevo.Thermalib.SensorState Fault
        {
            get { return Java.Lang.Object.GetObject<UK.CO.Calbevo.Thermalib.SensorState>(_members.StaticFields.GetObjectValue("FAULT.Luk/co/calbevo/thermalib/Sensor$State;").Handle, JniHandleOwnership.TransferLocalRef); }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Sensor.State']/field[@name='LOW_BATTERY']"
        [Register("LOW_BATTERY")]
        public static UK.CO.Calbevo.Thermalib.SensorState LowBattery
        {
            get { return Java.Lang.Object.GetObject<UK.CO.Calbevo.Thermalib.SensorState>(_members.StaticFields.GetObjectValue("LOW_BATTERY.Luk/co/calbevo/thermalib/Sensor$State;").Handle, JniHandleOwnership.TransferLocalRef); }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Sensor.State']/field[@name='OK']"
        [Register("OK")]
        public static UK.CO.Calbevo.Thermalib.SensorState Ok
        {
            get { return Java.Lang.Object.GetObject<UK.CO.Calbevo.Thermalib.SensorState>(_members.StaticFields.GetObjectValue("OK.Luk/co/calbevo/thermalib/Sensor$State;").Handle, JniHandleOwnership.TransferLocalRef); }
        }

        /// <summary>
        /// Member table for the state enum. The valueOf, values and constant lookups resolve
        /// through it.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers("uk/co/calbevo/thermalib/Sensor$State", typeof(UK.CO.Calbevo.Thermalib.SensorState));

        /// <summary>
        /// Raw JNI class handle for the state enum.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Points the base class at this enum's member table.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            get { return _members; }
        }

        /// <summary>
        /// Java class handle used by the base class when it dispatches calls.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Managed type paired with ThresholdClass for the same dispatch check.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Runtime-only constructor that wraps an existing Java state reference.
        /// </summary>
        internal SensorState(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }



    // Metadata.xml XPath interface reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Sensor']"
    [global::Android.Runtime.Register("uk/co/calbevo/thermalib/Sensor", DoNotGenerateAcw = true)]

    public abstract class Sensor
        : global::Java.Lang.Object
    {
        // Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Sensor']/field[@name='NO_VALUE']"
        [Register("NO_VALUE")]
        public const float NoValue = (float)-9999F;

        /// <summary>
        /// Internal, so code outside this assembly cannot derive from Sensor. The type is reached
        /// only for its NoValue constant or through wrapped references.
        /// </summary>
        internal Sensor()
        {
        }
    }

    /// <summary>
    /// Obsolete with error set to true, so any reference to this type fails compilation. The
    /// private constructor also blocks both instantiation and derivation.
    /// </summary>
    [global::System.Obsolete(@"Use the 'Sensor' type. This type will be removed in a future release.", true), global::Android.Runtime.Register("uk/co/calbevo/thermalib/Sensor", DoNotGenerateAcw=true)]
    // Metadata.xml XPath interface reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Sensor']"
    public abstract class SensorConsts : global::UK.CO.Calbevo.Thermalib.Sensor
    {
        /// <summary>
        /// No accessible constructor exists, so this type can never be constructed or extended.
        /// </summary>
        private SensorConsts()
        {
        }
    }
}
