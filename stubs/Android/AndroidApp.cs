// Stand-in for Android.App and Android.Content (Mono.Android): the activity life cycle and broadcasts.
// The device host plays Android: it creates the launcher activity and drives it through Instrumentation;
// a broadcast is delivered on the main looper to every receiver registered for its action.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        static readonly List<KeyValuePair<BroadcastReceiver, IntentFilter>> receivers = new List<KeyValuePair<BroadcastReceiver, IntentFilter>>();

        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (receivers)
            {
                receivers.Add(new KeyValuePair<BroadcastReceiver, IntentFilter>(receiver, filter));
            }
            return null;
        }

        public void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (receivers)
            {
                receivers.RemoveAll(r => r.Key == receiver);
            }
        }

        public void SendBroadcast(Intent intent)
        {
            var handler = new Handler(Looper.MainLooper);
            lock (receivers)
            {
                foreach (var r in receivers)
                {
                    if (r.Value.Action == intent.Action)
                    {
                        var receiver = r.Key;
                        handler.Post(() => receiver.OnReceive(this, intent));
                    }
                }
            }
        }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class IntentFilter : Java.Lang.Object
    {
        public IntentFilter(string action)
        {
            Action = action;
        }

        internal string Action { get; }
    }

    public class Intent : Java.Lang.Object
    {
        readonly Dictionary<string, int> extras = new Dictionary<string, int>();

        public Intent(string action)
        {
            Action = action;
        }

        public string Action { get; }

        public Intent PutExtra(string name, int value)
        {
            extras[name] = value;
            return this;
        }

        public int GetIntExtra(string name, int defaultValue)
        {
            return extras.TryGetValue(name, out var value) ? value : defaultValue;
        }
    }
}

namespace Android.App
{
    using Android.Content;

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
    }

    public class Activity : Context
    {
        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected internal virtual void OnResume()
        {
        }

        protected internal virtual void OnPause()
        {
        }
    }

    // What Android uses to call an activity's life-cycle methods.
    public class Instrumentation
    {
        public void CallActivityOnCreate(Activity activity, Bundle icicle)
        {
            activity.OnCreate(icicle);
        }

        public void CallActivityOnResume(Activity activity)
        {
            activity.OnResume();
        }

        public void CallActivityOnPause(Activity activity)
        {
            activity.OnPause();
        }
    }
}
