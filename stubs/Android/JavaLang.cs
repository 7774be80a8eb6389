// Stand-in for Java.Lang, Java.Util, Java.Util.Concurrent and Java.IO (Mono.Android): the peer base classes.
// A peer made from a handle registers itself, so Java.Lang.Object.GetObject<T> returns one shared peer per handle;
// a peer of an enum constant remembers the constant's Java name, which ToString returns.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    // Peers are opaque to serializers (Json.NET): their members would call into Java.
    [DataContract]
    public class Object : IJavaObject, IJavaPeerable
    {
        static readonly Dictionary<IntPtr, Object> peers = new Dictionary<IntPtr, Object>();
        string javaName;

        public Object()
        {
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            SetHandle(handle, transfer);
        }

        public IntPtr Handle { get; private set; }

        public virtual JniPeerMembers JniPeerMembers
        {
            get { return null; }
        }

        protected virtual IntPtr ThresholdClass
        {
            get { return IntPtr.Zero; }
        }

        protected virtual Type ThresholdType
        {
            get { return GetType(); }
        }

        protected void SetHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            Handle = handle;
            if (handle != IntPtr.Zero)
            {
                javaName = JniPeerMembers.NameOf(handle);
                lock (peers)
                {
                    peers[handle] = this;
                }
            }
        }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            if (handle == IntPtr.Zero)
            {
                return null;
            }
            lock (peers)
            {
                if (!peers.TryGetValue(handle, out var peer))
                {
                    peer = (Object)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { handle, transfer }, null);
                }
                return (T)(object)peer;
            }
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return GetObject<T>(handle, transfer);
        }

        public override string ToString()
        {
            return javaName ?? base.ToString();
        }

        public void Dispose()
        {
        }
    }

    public abstract class Enum : Object, Java.IO.ISerializable
    {
        protected Enum(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public interface IComparable : IJavaObject
    {
        int CompareTo(Object o);
    }
}

namespace Java.IO
{
    // Java enums are serializable; 004 also imports this namespace.
    public interface ISerializable : IJavaObject
    {
    }
}

namespace Java.Util
{
    public class Date : Java.Lang.Object
    {
        protected Date(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}

namespace Java.Util.Concurrent
{
    // 004 imports this namespace; nothing in it is used.
    public sealed class TimeUnit : Java.Lang.Enum
    {
        internal TimeUnit(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
