/*
 * Binds the Java enum DeviceType so managed code can reach its constants and members. Each static
 * property reads the matching Java static field on every call and returns its managed peer.
 * Features and Transport call the Java getters and return their raw int. ValueOf and Values call
 * the enum's static methods. Every JNI call goes through the shared static _members cache, keyed
 * by "name.signature" strings. No callbacks are defined, since the class is sealed and cannot be
 * overridden from managed code.
 */
using System;
using Android.Runtime;
using UK.CO.Calbevo.Thermalib;
using Java.Interop;

namespace UK.CO.Calbevo.Thermalib
{
    [global::Android.Runtime.Register ("uk/co/calbevo/thermalib/DeviceType", DoNotGenerateAcw=true)]
    public sealed partial class DeviceType : global::Java.Lang.Enum {
        // Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.Type']/field[@name='BT_ONE']"
        [Register ("BT_ONE")]
        public static global::UK.CO.Calbevo.Thermalib.DeviceType BtOne {
            get {
                const string __id = "BT_ONE.Luk/co/calbevo/thermalib/DeviceType;";

                // Reads the Java static field BT_ONE and gets back a local JNI reference to the
                // enum constant.
                var __v = _members.StaticFields.GetObjectValue (__id);
                // TransferLocalRef hands the local reference to GetObject, which owns and releases
                // it while finding or creating the managed peer. The null-forgiving operator
                // assumes the Java field is set.
                return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceType> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.Type']/field[@name='DISHTEMP_BLUE']"
        [Register ("DISHTEMP_BLUE")]
        public static global::UK.CO.Calbevo.Thermalib.DeviceType DishtempBlue {
            get {
                const string __id = "DISHTEMP_BLUE.Luk/co/calbevo/thermalib/DeviceType;";

                // Same pattern as BtOne: the field is read afresh on every access, with no managed
                // caching of the constant.
                var __v = _members.StaticFields.GetObjectValue (__id);
                return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceType> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.Type']/field[@name='PEN_BLUE']"
        [Register ("PEN_BLUE")]
        public static global::UK.CO.Calbevo.Thermalib.DeviceType PenBlue {
            get {
                const string __id = "PEN_BLUE.Luk/co/calbevo/thermalib/DeviceType;";

                var __v = _members.StaticFields.GetObjectValue (__id);
                return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceType> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.Type']/field[@name='Q_BLUE']"
        [Register ("Q_BLUE")]
        public static global::UK.CO.Calbevo.Thermalib.DeviceType QBlue {
            get {
                const string __id = "Q_BLUE.Luk/co/calbevo/thermalib/DeviceType;";

                // Each access crosses JNI once; store the result in a local when it is used
                // repeatedly in a loop.
                var __v = _members.StaticFields.GetObjectValue (__id);
                return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceType> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.Type']/field[@name='RT_BLUE']"
        [Register ("RT_BLUE")]
        public static global::UK.CO.Calbevo.Thermalib.DeviceType RtBlue {
            get {
                const string __id = "RT_BLUE.Luk/co/calbevo/thermalib/DeviceType;";

                var __v = _members.StaticFields.GetObjectValue (__id);
                return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceType> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.Type']/field[@name='SIMULATED']"
        [Register ("SIMULATED")]
        public static global::UK.CO.Calbevo.Thermalib.DeviceType Simulated {
            get {
                const string __id = "SIMULATED.Luk/co/calbevo/thermalib/DeviceType;";

                // The field name is part of the lookup key, so renaming the Java constant breaks
                // this lookup at run time, not at build time.
                var __v = _members.StaticFields.GetObjectValue (__id);
                return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceType> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.Type']/field[@name='TEMPTEST_BLUE']"
        [Register ("TEMPTEST_BLUE")]
        public static global::UK.CO.Calbevo.Thermalib.DeviceType TemptestBlue {
            get {
                const string __id = "TEMPTEST_BLUE.Luk/co/calbevo/thermalib/DeviceType;";

                var __v = _members.StaticFields.GetObjectValue (__id);
                return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceType> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.Type']/field[@name='UNKNOWN']"
        [Register ("UNKNOWN")]
        public static global::UK.CO.Calbevo.Thermalib.DeviceType Unknown {
            get {
                const string __id = "UNKNOWN.Luk/co/calbevo/thermalib/DeviceType;";

                // The Java constant UNKNOWN is returned like any other constant; nothing here maps
                // unrecognized devices onto it.
                var __v = _members.StaticFields.GetObjectValue (__id);
                return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceType> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.Type']/field[@name='WIFI_Q']"
        [Register ("WIFI_Q")]
        public static global::UK.CO.Calbevo.Thermalib.DeviceType WifiQ {
            get {
                const string __id = "WIFI_Q.Luk/co/calbevo/thermalib/DeviceType;";

                var __v = _members.StaticFields.GetObjectValue (__id);
                return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceType> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.Type']/field[@name='WIFI_TD']"
        [Register ("WIFI_TD")]
        public static global::UK.CO.Calbevo.Thermalib.DeviceType WifiTd {
            get {
                const string __id = "WIFI_TD.Luk/co/calbevo/thermalib/DeviceType;";

                // The last of the constant accessors; all of them share _members and the same
                // ownership transfer.
                var __v = _members.StaticFields.GetObjectValue (__id);
                return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceType> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }

        /// <summary>
        /// Cache of JNI IDs for the Java class named here; every member in this class depends on
        /// it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("uk/co/calbevo/thermalib/DeviceType", typeof (DeviceType));

        internal static IntPtr class_ref {
            get {
                // JNI class handle of the DeviceType enum class.
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            // Gives the base Java.Lang.Enum machinery this class's member cache instead of the
            // base class's.
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            // ThresholdClass and ThresholdType name the Java class and managed type this binding
            // was declared for.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Internal only: Java enum constants cannot be created from outside, so peers exist only
        /// by wrapping references that Java returns.
        /// </summary>
        internal DeviceType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
        // Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.Type']/method[@name='getFeatures' and count(parameter)=0]"
        public unsafe int Features {
            [Register ("getFeatures", "()I", "")]
            get {
                const string __id = "getFeatures.()I";
                try {
                    // Called as an abstract Java method, so the body defined for this particular
                    // constant answers. The int is returned unchanged, with no decoding or
                    // validation here.
                    var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
                    return __rm;
                } finally {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.Type']/method[@name='getTransport' and count(parameter)=0]"
        public unsafe int Transport {
            [Register ("getTransport", "()I", "")]
            get {
                const string __id = "getTransport.()I";
                try {
                    // Same abstract-method call as Features; the transport value is passed through
                    // as a plain int.
                    var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
                    return __rm;
                } finally {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.Type']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("valueOf", "(Ljava/lang/String;)Luk/co/calbevo/thermalib/DeviceType;", "")]
        public static unsafe global::UK.CO.Calbevo.Thermalib.DeviceType ValueOf (string? name)
        {
            const string __id = "valueOf.(Ljava/lang/String;)Luk/co/calbevo/thermalib/DeviceType;";
            // Creates a Java string as a local reference, which must be freed after the call.
            IntPtr native_name = JNIEnv.NewString (name);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_name);
                // Java enum valueOf throws when no constant has this exact name, and that error
                // surfaces here as an exception.
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                // The result reference is owned by the returned peer through TransferLocalRef,
                // separately from native_name.
                return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.DeviceType> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            } finally {
                // Runs even when valueOf throws, so the string reference never leaks.
                JNIEnv.DeleteLocalRef (native_name);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/class[@name='Device.Type']/method[@name='values' and count(parameter)=0]"
        [Register ("values", "()[Luk/co/calbevo/thermalib/DeviceType;", "")]
        public static unsafe global::UK.CO.Calbevo.Thermalib.DeviceType[] Values ()
        {
            const string __id = "values.()[Luk/co/calbevo/thermalib/DeviceType;";
            try {
                // Java's values() returns a new array on each call, so each call here costs a JNI
                // round trip plus an array conversion.
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
                // GetArray takes ownership of the Java array reference and returns a managed
                // DeviceType array holding one peer per constant.
                return (global::UK.CO.Calbevo.Thermalib.DeviceType[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::UK.CO.Calbevo.Thermalib.DeviceType));
            } finally {
            }
        }
    }
}
