// Stand-in for Xamarin.Forms: Device (the UI thread the host runs), DependencyService, OnPlatform<T>.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public static class Device
    {
        public const string iOS = "iOS";
        public const string Android = "Android";

        /// <summary>
        /// Always Android in this stub, whereas Xamarin.Forms reports the platform the app actually
        /// runs on; OnPlatform below therefore picks its Android entry whenever one is given.
        /// </summary>
        public static string RuntimePlatform
        {
            get { return Android; }
        }

        // Posts an action to the UI thread; set by the host that runs one. Null runs actions inline.
        public static Action<Action> MainThreadPost { get; set; }

        // The UI thread, set by the host with MainThreadPost.
        public static System.Threading.Thread MainThread { get; set; }

        public static bool IsInvokeRequired
        {
            // While the host has set no MainThread this is false on every thread, so callers act
            // inline; Xamarin.Forms instead asks the platform whether the current thread is its UI
            // thread.
            get { return MainThread != null && System.Threading.Thread.CurrentThread != MainThread; }
        }

        /// <summary>
        /// With no host poster the action has finished before this returns, so the
        /// InvokeOnMainThreadAsync methods below hand back tasks that are already complete, where
        /// Xamarin.Forms on Android queues the action to the UI thread's loop.
        /// </summary>
        public static void BeginInvokeOnMainThread(Action action)
        {
            var post = MainThreadPost;
            if (post == null)
            {
                action();
            }
            else
            {
                post(action);
            }
        }

        public static Task InvokeOnMainThreadAsync(Action action)
        {
            return InvokeOnMainThreadAsync(() =>
            {
                action();
                return true;
            });
        }

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<T> func)
        {
            var result = new TaskCompletionSource<T>();
            BeginInvokeOnMainThread(() =>
            {
                try
                {
                    result.SetResult(func());
                }
                catch (Exception e)
                {
                    result.SetException(e);
                }
            });
            return result.Task;
        }

        public static Task InvokeOnMainThreadAsync(Func<Task> funcTask)
        {
            return InvokeOnMainThreadAsync(async () =>
            {
                await funcTask();
                return true;
            });
        }

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> funcTask)
        {
            var result = new TaskCompletionSource<T>();
            BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    result.SetResult(await funcTask());
                }
                catch (Exception e)
                {
                    result.SetException(e);
                }
            });
            return result.Task;
        }

        // Calls back on the UI thread after each interval, for as long as the callback returns true.

        // Android's sizes for the named font sizes.
        public static double GetNamedSize(NamedSize size, Type targetElementType)
        {
            switch (size)
            {
                case NamedSize.Micro:
                    return 10;
                case NamedSize.Small:
                    return 14;
                case NamedSize.Medium:
                    return 17;
                case NamedSize.Large:
                    return 22;
                case NamedSize.Body:
                    return 16;
                case NamedSize.Header:
                    return 96;
                case NamedSize.Title:
                    return 24;
                case NamedSize.Subtitle:
                    return 16;
                case NamedSize.Caption:
                    return 12;
                default:
                    return 14;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class DependencyAttribute : Attribute
    {
        public DependencyAttribute(Type implementor)
        {
            Implementor = implementor;
        }

        internal Type Implementor { get; }
    }

    // Platform services: registered types, or those named by [assembly: Dependency] in the loaded assemblies.
    public static class DependencyService
    {
        static readonly Dictionary<Type, Type> types = new Dictionary<Type, Type>();
        static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        public static void Register<T, TImpl>() where T : class where TImpl : class, T
        {
            lock (types)
            {
                types[typeof(T)] = typeof(TImpl);
            }
        }

        public static T Get<T>() where T : class
        {
            lock (types)
            {
                object instance;
                if (instances.TryGetValue(typeof(T), out instance))
                {
                    return (T)instance;
                }
                Type implementor;
                if (!types.TryGetValue(typeof(T), out implementor))
                {
                    implementor = AppDomain.CurrentDomain.GetAssemblies()
                        .SelectMany(a => a.GetCustomAttributes<DependencyAttribute>())
                        .Select(d => d.Implementor)
                        .FirstOrDefault(t => typeof(T).IsAssignableFrom(t));
                }
                if (implementor == null)
                {
                    return null;
                }
                instance = Activator.CreateInstance(implementor);
                instances[typeof(T)] = instance;
                return (T)instance;
            }
        }
    }

    internal interface IOnPlatform
    {
        object PlatformValue { get; }
    }

    [ContentProperty("Platforms")]
    public class OnPlatform<T> : IOnPlatform
    {
        public IList<On> Platforms { get; } = new List<On>();

        public T Default { get; set; }

        object IOnPlatform.PlatformValue
        {
            get { return (T)this; }
        }

        public static implicit operator T(OnPlatform<T> onPlatform)
        {
            foreach (var on in onPlatform.Platforms)
            {
                if (on.Platform != null && on.Platform.Contains(Device.RuntimePlatform))
                {
                    return (T)Internals.ValueConverter.ConvertValue(on.Value, typeof(T));
                }
            }
            return onPlatform.Default;
        }
    }

    [ContentProperty("Value")]
    public sealed class On
    {
        public IList<string> Platform { get; set; }

        public object Value { get; set; }
    }
}
