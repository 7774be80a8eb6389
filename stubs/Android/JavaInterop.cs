// Stand-in for Java.Interop (Mono.Android): the JNI peer plumbing that the ThermaLib binding (004) is written against.
// There is no JVM here. Java enum constants read through StaticFields get one handle per (class, name), so that
// Java.Lang.Object.GetObject<T> hands out one shared peer per constant; any other call into Java throws.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Java.Interop
{
    public interface IJavaPeerable
    {
    }

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }
    }

    public struct JniArgumentValue
    {
        readonly long value;

        public JniArgumentValue(IntPtr value)
        {
            this.value = (long)value;
        }

        public JniArgumentValue(int value)
        {
            this.value = value;
        }

        public JniArgumentValue(sbyte value)
        {
            this.value = value;
        }
    }

    public class JniType
    {
        internal JniType(IntPtr handle)
        {
            PeerReference = new JniObjectReference(handle);
        }

        public JniObjectReference PeerReference { get; }
    }

    public class JniPeerMembers
    {
        static long lastHandle;
        static readonly Dictionary<string, IntPtr> handles = new Dictionary<string, IntPtr>();
        static readonly Dictionary<IntPtr, string> names = new Dictionary<IntPtr, string>();

        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            ManagedPeerType = managedPeerType;
            // Java.Interop looks the class up through JNI, but here the handle is a counter value
            // that starts at 1 and so is never IntPtr.Zero, and the same name gives the same
            // handle.
            JniPeerType = new JniType(HandleOf(jniPeerTypeName, null));
            StaticFields = new JniStaticFields(jniPeerTypeName);
        }

        public JniType JniPeerType { get; }
        public Type ManagedPeerType { get; }
        public JniStaticFields StaticFields { get; }
        public JniStaticMethods StaticMethods { get; } = new JniStaticMethods();
        public JniInstanceMethods InstanceMethods { get; } = new JniInstanceMethods();
        public JniInstanceFields InstanceFields { get; } = new JniInstanceFields();

        // One handle per Java class or static field, kept for the life of the process.
        static IntPtr HandleOf(string key, string name)
        {
            lock (handles)
            {
                if (!handles.TryGetValue(key, out var handle))
                {
                    handle = new IntPtr(Interlocked.Increment(ref lastHandle));
                    handles[key] = handle;
                    if (name != null)
                    {
                        names[handle] = name;
                    }
                }
                return handle;
            }
        }

        // The Java name of the constant a handle stands for (null for other handles).
        internal static string NameOf(IntPtr handle)
        {
            lock (handles)
            {
                return names.TryGetValue(handle, out var name) ? name : null;
            }
        }

        internal static Exception NoJvm(string id)
        {
            return new NotSupportedException("No Java VM here: " + id);
        }

        public sealed class JniStaticFields
        {
            readonly string className;

            internal JniStaticFields(string className)
            {
                this.className = className;
            }

            // encodedMember is "NAME.Lpkg/Class;": a static field holding an enum constant.
            public JniObjectReference GetObjectValue(string encodedMember)
            {
                // Java.Interop reads the field through JNI, but here only the text before the
                // first dot is kept. "RED.Lp/Color;" on class "p/Color" gives the handle for
                // "p/Color.RED", the same one on every call, and a member without a dot throws
                // ArgumentOutOfRangeException.
                var name = encodedMember.Substring(0, encodedMember.IndexOf('.'));
                return new JniObjectReference(HandleOf(className + "." + name, name));
            }
        }

        /// <summary>
        /// Every method here and in the two instance-member classes below throws
        /// NotSupportedException where Java.Interop would call into the JVM.
        /// </summary>
        public sealed unsafe class JniStaticMethods
        {
            public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters)
            {
                throw NoJvm(encodedMember);
            }

            public bool InvokeBooleanMethod(string encodedMember, JniArgumentValue* parameters)
            {
                throw NoJvm(encodedMember);
            }
        }

        public sealed unsafe class JniInstanceMethods
        {
            public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
            {
                throw NoJvm(constructorSignature);
            }

            public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
            {
                throw NoJvm(constructorSignature);
            }

            public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                throw NoJvm(encodedMember);
            }

            public JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                throw NoJvm(encodedMember);
            }

            public int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                throw NoJvm(encodedMember);
            }

            public int InvokeAbstractInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                throw NoJvm(encodedMember);
            }

            public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                throw NoJvm(encodedMember);
            }
        }

        public sealed class JniInstanceFields
        {
            public float GetSingleValue(string encodedMember, IJavaPeerable self)
            {
                throw NoJvm(encodedMember);
            }

            public sbyte GetSByteValue(string encodedMember, IJavaPeerable self)
            {
                throw NoJvm(encodedMember);
            }

            public void SetValue(string encodedMember, IJavaPeerable self, float value)
            {
                throw NoJvm(encodedMember);
            }

            public void SetValue(string encodedMember, IJavaPeerable self, sbyte value)
            {
                throw NoJvm(encodedMember);
            }
        }
    }

    public static class TypeManager
    {
        // Managed types are found by their names here, so the package lookups are not needed.
        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups)
        {
        }

        // mappings are "java/Name:Managed.Name" (nested types written "Outer/Inner").
        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            foreach (var mapping in mappings)
            {
                if (mapping.StartsWith(javaType + ":", StringComparison.Ordinal))
                {
                    return mapping.Substring(javaType.Length + 1).Replace('/', '+');
                }
            }
            return null;
        }
    }
}
