// Stand-in for Android.Runtime (Mono.Android): the attributes and JNI helpers the generated binding code (004) uses.
// There is no JVM here: the helpers that would move data through JNI throw.
using System;
using System.Collections.Generic;
using Java.Interop;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public RegisterAttribute(string name, string signature, string connector)
        {
            Name = name;
            Signature = signature;
            Connector = connector;
        }

        public string Name { get; }
        public string Signature { get; }
        public string Connector { get; }
        public bool DoNotGenerateAcw { get; set; }
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
    }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public class XAPeerMembers : JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType)
        {
        }
    }

    public static class JNIEnv
    {
        public static IntPtr NewString(string text)
        {
            throw JniPeerMembers.NoJvm("NewString");
        }

        public static void DeleteLocalRef(IntPtr handle)
        {
        }

        public static string GetString(IntPtr handle, JniHandleOwnership transfer)
        {
            throw JniPeerMembers.NoJvm("GetString");
        }

        public static Array GetArray(IntPtr handle, JniHandleOwnership transfer, Type elementType)
        {
            throw JniPeerMembers.NoJvm("GetArray");
        }

        public static IntPtr NewArray(byte[] array)
        {
            throw JniPeerMembers.NoJvm("NewArray");
        }

        public static void CopyArray(IntPtr src, byte[] dest)
        {
            throw JniPeerMembers.NoJvm("CopyArray");
        }

        public static IntPtr ToLocalJniHandle(IJavaObject value)
        {
            return value == null ? IntPtr.Zero : value.Handle;
        }
    }

    public static class JNINativeWrapper
    {
        // Xamarin wraps the delegate to marshal exceptions back to Java; nothing calls it from Java here.
        public static Delegate CreateDelegate(Delegate dlg)
        {
            return dlg;
        }
    }

    public class JavaList<T>
    {
        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            throw JniPeerMembers.NoJvm("JavaList.FromJniHandle");
        }
    }

    public class JavaDictionary<K, V>
    {
        public static IDictionary<K, V> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            throw JniPeerMembers.NoJvm("JavaDictionary.FromJniHandle");
        }
    }

    public static class ResourceIdManager
    {
        // Xamarin copies the app's resource ids into the libraries' Resource classes; the ids here are final already.
        public static void UpdateIdValues()
        {
        }
    }
}
