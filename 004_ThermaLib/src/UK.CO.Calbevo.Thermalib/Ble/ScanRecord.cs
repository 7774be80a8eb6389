/*
 * Exposes a Java-side BLE scan record object to C# by forwarding its properties and methods
 * through JNI to the Java class registered as uk/co/calbevo/thermalib/ble/ScanRecord. All calls
 * share the single static _members table. That table resolves each Java member from a key of the
 * form name.signature and invokes it either on this instance or statically. Each JNI local
 * reference that comes back is handed over with TransferLocalRef and turned into a managed string,
 * array, list, dictionary or wrapper. Instances are made from existing Java references, for
 * example by ParseFromBytes, and the static helpers classify UUIDs and parse raw bytes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Android.OS;
using Android.Util;
using Java.Interop;
using Android.Runtime;

namespace UK.CO.Calbevo.Thermalib.Ble
{
	// Metadata.xml XPath class reference: path="/api/package[@name='uk.co.calbevo.thermalib.ble']/class[@name='ScanRecord']"
	[global::Android.Runtime.Register("uk/co/calbevo/thermalib/ble/ScanRecord", DoNotGenerateAcw=true)]
	public sealed class ScanRecord : global::Java.Lang.Object
	{
		// Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib.ble']/class[@name='ScanRecord']/field[@name='BASE_UUID']"
		[Register ("BASE_UUID")]
		public static global::Android.OS.ParcelUuid BaseUuid {
			// Reads the Java static field on every access, using its name.signature key.
			// TransferLocalRef gives the returned local reference to the ParcelUuid wrapper, which
			// then releases it.
			get {
				return global::Java.Lang.Object.GetObject<global::Android.OS.ParcelUuid>(_members.StaticFields.GetObjectValue("BASE_UUID.Landroid/os/ParcelUuid;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib.ble']/class[@name='ScanRecord']/field[@name='UUID_BYTES_128_BIT']"
		[Register ("UUID_BYTES_128_BIT")]
		public const int UuidBytes128Bit = (int) 16;

		// Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib.ble']/class[@name='ScanRecord']/field[@name='UUID_BYTES_16_BIT']"
		[Register ("UUID_BYTES_16_BIT")]
		public const int UuidBytes16Bit = (int) 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='uk.co.calbevo.thermalib.ble']/class[@name='ScanRecord']/field[@name='UUID_BYTES_32_BIT']"
		[Register ("UUID_BYTES_32_BIT")]
		public const int UuidBytes32Bit = (int) 4;

		/// <summary>
		/// JNI class handle held by _members, for code in this assembly that needs the raw class
		/// reference.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the shared member table to the Java.Lang.Object base, which uses it for lookups on
		/// this peer.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Both threshold members name this class itself, the Java class here and the managed type
		/// below.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object. The transfer value states how this wrapper treats the
		/// given reference, for example by taking ownership of a local reference.
		/// </summary>
		internal ScanRecord (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Binds the JNI class name to this managed type. Every field read, instance call and
		/// static call below is resolved through this one static table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("uk/co/calbevo/thermalib/ble/ScanRecord", typeof (ScanRecord));

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib.ble']/class[@name='ScanRecord']/method[@name='getAdvertiseFlags' and count(parameter)=0]"
		public unsafe int AdvertiseFlags {
			[Register ("getAdvertiseFlags", "()I", "")]
			get {
				const string __id = "getAdvertiseFlags.()I";
				// Invokes the method virtually on this object's Java peer. Passing null stands for
				// an empty argument list.
				var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib.ble']/class[@name='ScanRecord']/method[@name='getDeviceName' and count(parameter)=0]"
		public unsafe string DeviceName {
			[Register ("getDeviceName", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getDeviceName.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// Converts the Java string to a managed string and frees the local reference in
				// the same step.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib.ble']/class[@name='ScanRecord']/method[@name='getManufacturerSpecificData' and count(parameter)=0]"
		public unsafe global::Android.Util.SparseArray ManufacturerSpecificData {
			[Register ("getManufacturerSpecificData", "()Landroid/util/SparseArray;", "")]
			get {
				// The signature ()Landroid/util/SparseArray; separates this overload from the one
				// that takes an int id, whose key ends in (I)[B.
				const string __id = "getManufacturerSpecificData.()Landroid/util/SparseArray;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// Comes back as the untyped SparseArray wrapper, so callers cast the values they
				// read from it.
				return global::Java.Lang.Object.GetObject<global::Android.Util.SparseArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib.ble']/class[@name='ScanRecord']/method[@name='getServiceData' and count(parameter)=0]"
		public unsafe global::System.Collections.Generic.IDictionary<global::Android.OS.ParcelUuid, byte[]> ServiceData {
			[Register ("getServiceData", "()Ljava/util/Map;", "")]
			get {
				const string __id = "getServiceData.()Ljava/util/Map;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// The Java signature only promises a java.util.Map. The ParcelUuid key and byte[]
				// value types are applied by this JavaDictionary wrapper.
				return global::Android.Runtime.JavaDictionary<global::Android.OS.ParcelUuid, byte[]>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib.ble']/class[@name='ScanRecord']/method[@name='getServiceUuids' and count(parameter)=0]"
		public unsafe global::System.Collections.Generic.IList<global::Android.OS.ParcelUuid> ServiceUuids {
			[Register ("getServiceUuids", "()Ljava/util/List;", "")]
			get {
				const string __id = "getServiceUuids.()Ljava/util/List;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// The Java signature only promises a java.util.List. The ParcelUuid element type
				// is applied by the JavaList wrapper.
				return global::Android.Runtime.JavaList<global::Android.OS.ParcelUuid>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib.ble']/class[@name='ScanRecord']/method[@name='getTxPowerLevel' and count(parameter)=0]"
		public unsafe int TxPowerLevel {
			[Register ("getTxPowerLevel", "()I", "")]
			get {
				// Same int-returning pattern as AdvertiseFlags, here keyed by getTxPowerLevel.()I.
				const string __id = "getTxPowerLevel.()I";
				var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib.ble']/class[@name='ScanRecord']/method[@name='getBytes' and count(parameter)=0]"
		[Register ("getBytes", "()[B", "")]
		public unsafe byte[] GetBytes ()
		{
			const string __id = "getBytes.()[B";

			// There is no managed argument here, so the finally block has nothing to keep alive.
			try {

				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// JNIEnv.GetArray with element type byte builds a managed byte[] from the returned
				// Java array.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib.ble']/class[@name='ScanRecord']/method[@name='getManufacturerSpecificData' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getManufacturerSpecificData", "(I)[B", "")]
		public unsafe byte[] GetManufacturerSpecificData (int manufacturerId)
		{
			const string __id = "getManufacturerSpecificData.(I)[B";

			// One-slot argument buffer on the stack, which is why the method is unsafe. It lives
			// only for this call.
			var __args = stackalloc JniArgumentValue [1];
			// The int id is passed by value as a JNI int, matching the key's (I)[B: one int in,
			// one byte array out.
			__args [0] = new JniArgumentValue (manufacturerId);
			try {

				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib.ble']/class[@name='ScanRecord']/method[@name='getServiceData' and count(parameter)=1 and parameter[1][@type='android.os.ParcelUuid']]"
		[Register ("getServiceData", "(Landroid/os/ParcelUuid;)[B", "")]
		public unsafe byte[] GetServiceData (global::Android.OS.ParcelUuid serviceDataUuid)
		{
			const string __id = "getServiceData.(Landroid/os/ParcelUuid;)[B";

			var __args = stackalloc JniArgumentValue [1];
			// A null UUID becomes IntPtr.Zero so Java receives null. Otherwise the wrapper's Java
			// handle is passed.
			__args [0] = new JniArgumentValue ((serviceDataUuid == null) ? IntPtr.Zero : ((global::Java.Lang.Object) serviceDataUuid).Handle);
			try {

				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// Keeps the wrapper reachable until the call returns, so collection cannot release
				// its handle while Java may still read it.
				GC.KeepAlive (serviceDataUuid);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib.ble']/class[@name='ScanRecord']/method[@name='is16BitUuid' and count(parameter)=1 and parameter[1][@type='android.os.ParcelUuid']]"
		[Register ("is16BitUuid", "(Landroid/os/ParcelUuid;)Z", "")]
		public static unsafe bool Is16BitUuid (global::Android.OS.ParcelUuid parcelUuid)
		{
			const string __id = "is16BitUuid.(Landroid/os/ParcelUuid;)Z";

			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((parcelUuid == null) ? IntPtr.Zero : ((global::Java.Lang.Object) parcelUuid).Handle);
			try {

				// Static call: no instance is passed, only the argument buffer.
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				GC.KeepAlive (parcelUuid);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib.ble']/class[@name='ScanRecord']/method[@name='is32BitUuid' and count(parameter)=1 and parameter[1][@type='android.os.ParcelUuid']]"
		[Register ("is32BitUuid", "(Landroid/os/ParcelUuid;)Z", "")]
		public static unsafe bool Is32BitUuid (global::Android.OS.ParcelUuid parcelUuid)
		{
			const string __id = "is32BitUuid.(Landroid/os/ParcelUuid;)Z";

			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((parcelUuid == null) ? IntPtr.Zero : ((global::Java.Lang.Object) parcelUuid).Handle);
			try {

				// Same pattern as Is16BitUuid. Only the Java method key differs.
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				GC.KeepAlive (parcelUuid);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib.ble']/class[@name='ScanRecord']/method[@name='parseFromBytes' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("parseFromBytes", "([B)Luk/co/calbevo/thermalib/ble/ScanRecord;", "")]
		public static unsafe global::UK.CO.Calbevo.Thermalib.Ble.ScanRecord ParseFromBytes (byte[] scanRecord)
		{
			const string __id = "parseFromBytes.([B)Luk/co/calbevo/thermalib/ble/ScanRecord;";

			// Creates a Java copy of the managed bytes as a local reference, which is deleted in
			// the finally block.
			IntPtr native_scanRecord = JNIEnv.NewArray (scanRecord);
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_scanRecord);
			try {

				// Static call. Its local reference result becomes the managed ScanRecord wrapper.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::UK.CO.Calbevo.Thermalib.Ble.ScanRecord> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Skipped for null input. Otherwise any changes Java made to its array are copied
				// back into the caller's array before the local reference is freed, so the
				// caller's buffer matches what Java saw.
				if (scanRecord != null) {
					JNIEnv.CopyArray (native_scanRecord, scanRecord);
					JNIEnv.DeleteLocalRef (native_scanRecord);
				}
				// Keeps the managed array alive until the native copy-back is done.
				GC.KeepAlive (scanRecord);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib.ble']/class[@name='ScanRecord']/method[@name='parseUuidFrom' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("parseUuidFrom", "([B)Landroid/os/ParcelUuid;", "")]
		public static unsafe global::Android.OS.ParcelUuid ParseUuidFrom (byte[] uuidBytes)
		{
			const string __id = "parseUuidFrom.([B)Landroid/os/ParcelUuid;";

			// Same copy-in, call and copy-back sequence as ParseFromBytes, here producing a
			// ParcelUuid from the given bytes.
			IntPtr native_uuidBytes = JNIEnv.NewArray (uuidBytes);
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_uuidBytes);
			try {

				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Android.OS.ParcelUuid> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Mirrors ParseFromBytes: copy back and delete only when a managed array was
				// given.
				if (uuidBytes != null) {
					JNIEnv.CopyArray (native_uuidBytes, uuidBytes);
					JNIEnv.DeleteLocalRef (native_uuidBytes);
				}
				GC.KeepAlive (uuidBytes);
			}
		}

	}
}
