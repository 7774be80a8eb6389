/*
 * Wraps the Java class Device$DateStamp so managed code can create, read, change and compare its
 * instances. The constructors create the Java object through JNI and bind its reference to the
 * managed peer. Day, Month and Year read and write the Java fields on every access, so no managed
 * copy can go stale. Clear, Set and CompareTo call the Java methods virtually. Each of them also
 * has a static n_ callback and a cached-delegate getter, named in its Register attribute, through
 * which Java can reach a managed override. All JNI access goes through the one static _members
 * cache, keyed by "name.signature" strings.
 */
using System;
using Android.OS;
using Android.Runtime;
using Java.Interop;

namespace UK.CO.Calbevo.Thermalib
{
    [global::Android.Runtime.Register ("uk/co/calbevo/thermalib/Device$DateStamp", DoNotGenerateAcw=true)]
    public partial class DeviceDateStamp : global::Java.Lang.Object, global::Java.Lang.IComparable {

        /// <summary>
        /// JNI class handle of Device$DateStamp, taken from the shared member cache.
        /// </summary>
        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            // Gives the base Java.Lang.Object machinery this class's member cache instead of the
            // base class's.
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            // ThresholdClass and ThresholdType name the Java class and managed type this binding
            // was declared for, which the runtime compares against the instance's actual type.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java reference; transfer decides whether this peer takes over
        /// ownership of that JNI reference.
        /// </summary>
        protected DeviceDateStamp (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        // Metadata.xml XPath constructor reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.DateStamp']/constructor[@name='Device.DateStamp' and count(parameter)=0]"
        [Register (".ctor", "()V", "")]
        public unsafe DeviceDateStamp () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string __id = "()V";

            // A non-zero handle means a Java object is already bound to this peer, so creating
            // another would leave two Java objects for one peer.
            if (Handle != IntPtr.Zero)
                return;

            // GetType() is passed instead of typeof(DeviceDateStamp), so a managed subclass is
            // created as its own type. SetHandle is called between the start and finish steps,
            // which use the same signature, and takes ownership of the returned local reference.
            var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance (__id, this, null);
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.DateStamp']/constructor[@name='Device.DateStamp' and count(parameter)=3 and parameter[1][@type='byte'] and parameter[2][@type='byte'] and parameter[3][@type='byte']]"
        [Register (".ctor", "(BBB)V", "")]
        public unsafe DeviceDateStamp (sbyte year, sbyte month, sbyte day) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string __id = "(BBB)V";

            // Same early return as the parameterless constructor: skip creation when a handle is
            // already bound.
            if (Handle != IntPtr.Zero)
                return;

            // Argument order must match "(BBB)V". Each sbyte travels as a Java byte, so each value
            // lies between -128 and 127; for example, month 12 passes unchanged.
            JniArgumentValue* __args = stackalloc JniArgumentValue [3];
            __args [0] = new JniArgumentValue (year);
            __args [1] = new JniArgumentValue (month);
            __args [2] = new JniArgumentValue (day);
            var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance (__id, this, __args);
        }

        /// <summary>
        /// One cache per class, keyed by the Java class name, which holds the JNI field and method
        /// IDs looked up by the "name.signature" strings used below.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("uk/co/calbevo/thermalib/Device$DateStamp", typeof (DeviceDateStamp));

        /// <summary>
        /// The cast passes null through, but a non-null object that is not a DeviceDateStamp throws
        /// InvalidCastException before any Java call.
        /// </summary>
        int global::Java.Lang.IComparable.CompareTo (global::Java.Lang.Object? o)
        {
            return CompareTo((global::UK.CO.Calbevo.Thermalib.DeviceDateStamp?)o);
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.DateStamp']/field[@name='day']"
        [Register ("day")]
        public sbyte Day {
            get {
                const string __id = "day.B";

                // Reads the live Java field "day" (JNI type B) on each get, so changes made on the
                // Java side show at once.
                var __v = _members.InstanceFields.GetSByteValue (__id, this);
                return __v;
            }
            set {
                const string __id = "day.B";

                // Writes straight to the Java field; nothing is stored on the managed side.
                _members.InstanceFields.SetValue (__id, this, value);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.DateStamp']/field[@name='month']"
        [Register ("month")]
        public sbyte Month {
            get {
                const string __id = "month.B";

                // Same live field access as Day, for the "month" field.
                var __v = _members.InstanceFields.GetSByteValue (__id, this);
                return __v;
            }
            set {
                const string __id = "month.B";

                _members.InstanceFields.SetValue (__id, this, value);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.DateStamp']/field[@name='year']"
        [Register ("year")]
        public sbyte Year {
            get {
                const string __id = "year.B";

                // Same live field access as Day, for the "year" field.
                var __v = _members.InstanceFields.GetSByteValue (__id, this);
                return __v;
            }
            set {
                const string __id = "year.B";

                _members.InstanceFields.SetValue (__id, this, value);
            }
        }
        /// <summary>
        /// Created on first request and then reused, so each Java registration of clear gets the
        /// same delegate.
        /// </summary>
        private static Delegate? cb_clear;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Delegate instances must start with cb_")]
        static Delegate GetClearHandler ()
        {
            if (cb_clear == null)
                cb_clear = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Clear);
            return cb_clear;
        }

        static void n_Clear (IntPtr jnienv, IntPtr native__this)
        {
            // Finds or creates the managed peer for the Java receiver without taking ownership of
            // the reference, which stays with the Java caller.
            global::UK.CO.Calbevo.Thermalib.DeviceDateStamp __this = global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceDateStamp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Virtual call, so a managed override of Clear runs when one exists.
            __this.Clear ();
        }
        // Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.DateStamp']/method[@name='clear' and count(parameter)=0]"
        [Register ("clear", "()V", "GetClearHandler")]
        public virtual unsafe void Clear ()
        {
            const string __id = "clear.()V";
            try {

                // Null argument pointer because clear takes no parameters.
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
            } finally {
            }
        }

        private static Delegate? cb_compareTo_Luk_co_calbevo_thermalib_Device_DateStamp_;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Delegate instances must start with cb_")]
        static Delegate GetCompareTo_Luk_co_calbevo_thermalib_Device_DateStamp_Handler ()
        {
            if (cb_compareTo_Luk_co_calbevo_thermalib_Device_DateStamp_ == null)
                cb_compareTo_Luk_co_calbevo_thermalib_Device_DateStamp_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_CompareTo_Luk_co_calbevo_thermalib_Device_DateStamp_);
            return cb_compareTo_Luk_co_calbevo_thermalib_Device_DateStamp_;
        }

        static int n_CompareTo_Luk_co_calbevo_thermalib_Device_DateStamp_ (IntPtr jnienv, IntPtr native__this, IntPtr native_compareTo)
        {
            global::UK.CO.Calbevo.Thermalib.DeviceDateStamp __this = global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceDateStamp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // A null Java argument yields a null managed peer; the null-forgiving operator only
            // silences the compiler.
            global::UK.CO.Calbevo.Thermalib.DeviceDateStamp? compareTo = global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceDateStamp> (native_compareTo, JniHandleOwnership.DoNotTransfer)!;
            // Goes through the virtual CompareTo, so managed overrides are honored for calls from
            // Java.
            int __result = __this.CompareTo (compareTo);
            return __result;
        }
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:Mark members as static", Justification = "<Pending>")]
        // Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.DateStamp']/method[@name='compareTo' and count(parameter)=1 and parameter[1][@type='uk.co.calbevo.thermalib.Device.DateStamp']]"
        [Register ("compareTo", "(Luk/co/calbevo/thermalib/Device$DateStamp;)I", "GetCompareTo_Luk_co_calbevo_thermalib_Device_DateStamp_Handler")]
        public virtual unsafe int CompareTo (global::UK.CO.Calbevo.Thermalib.DeviceDateStamp? compareTo)
        {
            const string __id = "compareTo.(Luk/co/calbevo/thermalib/Device$DateStamp;)I";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null comparand is sent as IntPtr.Zero, which Java sees as null.
                __args [0] = new JniArgumentValue ((compareTo == null) ? IntPtr.Zero : ((global::Java.Lang.Object) compareTo).Handle);
                var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
                return __rm;
            } finally {
                // Keeps compareTo reachable until the JNI call returns, so its handle stays valid
                // during the call.
                global::System.GC.KeepAlive (compareTo);
            }
        }
        private static Delegate? cb_set_BBB;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Delegate instances must start with cb_")]
        static Delegate GetSet_BBBHandler ()
        {
            // Cached like cb_clear; built once per process on first request.
            if (cb_set_BBB == null)
                cb_set_BBB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPBBB_V) n_Set_BBB);
            return cb_set_BBB;
        }

        static void n_Set_BBB (IntPtr jnienv, IntPtr native__this, sbyte year, sbyte month, sbyte day)
        {
            global::UK.CO.Calbevo.Thermalib.DeviceDateStamp __this = global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceDateStamp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Dispatches virtually to Set with the three bytes exactly as Java passed them.
            __this.Set (year, month, day);
        }
        // Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.DateStamp']/method[@name='set' and count(parameter)=3 and parameter[1][@type='byte'] and parameter[2][@type='byte'] and parameter[3][@type='byte']]"
        [Register ("set", "(BBB)V", "GetSet_BBBHandler")]
        public virtual unsafe void Set (sbyte year, sbyte month, sbyte day)
        {
            const string __id = "set.(BBB)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                __args [0] = new JniArgumentValue (year);
                __args [1] = new JniArgumentValue (month);
                __args [2] = new JniArgumentValue (day);
                // The three values go to the Java set method unchanged; any range checking happens
                // only on the Java side.
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
            }
        }
    }
}
