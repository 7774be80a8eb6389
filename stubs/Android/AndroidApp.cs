// Stand-in for Android.App and Android.Content (Mono.Android): the activity life cycle, broadcasts, the
// notification manager and the framework's drawables. The device host plays Android: it creates the launcher
// activity with its launch intent and drives it through Instrumentation; a broadcast is delivered on the main
// looper to every receiver registered for its action; the notification manager keeps what the notification shade
// shows, and refuses a notification without a small icon, as Android does.
using System;
using System.Collections.Generic;
using System.Linq;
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
                // Android throws IllegalArgumentException for a receiver that was never
                // registered; here removing an unknown receiver does nothing.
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
                        // Android passes the context the receiver was registered with; this stub
                        // passes the context that sent the broadcast.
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
        readonly Dictionary<string, object> extras = new Dictionary<string, object>();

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

        public Intent PutExtra(string name, string value)
        {
            extras[name] = value;
            return this;
        }

        public int GetIntExtra(string name, int defaultValue)
        {
            // A value stored under the name as a string makes this cast throw; Android's
            // getIntExtra returns defaultValue instead.
            return extras.TryGetValue(name, out var value) ? (int)value : defaultValue;
        }

        public string GetStringExtra(string name)
        {
            return extras.TryGetValue(name, out var value) ? value as string : null;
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

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
    }

    public class Service : Context
    {
    }

    public class Activity : Context
    {
        // The intent that started the activity.
        public Intent Intent { get; set; }

        public Android.Views.Window Window { get; } = new Android.Views.Window();

        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected internal virtual void OnResume()
        {
        }

        protected internal virtual void OnPause()
        {
        }

        protected internal virtual void OnDestroy()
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

    public enum NotificationImportance
    {
        Default = 3,
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
        }
    }

    public class Notification : Java.Lang.Object
    {
        internal string Title { get; private set; }
        internal string Text { get; private set; }
        internal int SmallIcon { get; private set; }

        public class Builder
        {
            readonly Notification notification = new Notification();

            public Builder(Context context, string channelId)
            {
            }

            public Builder SetSmallIcon(int icon)
            {
                notification.SmallIcon = icon;
                return this;
            }

            public Builder SetContentTitle(string title)
            {
                notification.Title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                notification.Text = text;
                return this;
            }

            public Notification Build()
            {
                // Returns the builder's one Notification, so building twice gives the same object,
                // which later setter calls still change; Android builds a new one each time.
                return notification;
            }
        }
    }

    // The notification shade.
    public class NotificationManager : Java.Lang.Object
    {
        static readonly NotificationManager instance = new NotificationManager();
        readonly List<KeyValuePair<int, Notification>> shown = new List<KeyValuePair<int, Notification>>();

        public static NotificationManager FromContext(Context context)
        {
            return instance;
        }

        /// <summary>
        /// Empty here: on Android 8 and later a notification on a channel that was never created is
        /// not shown, but this stub's Notify shows it regardless.
        /// </summary>
        public void CreateNotificationChannel(NotificationChannel channel)
        {
        }

        public void Notify(int id, Notification notification)
        {
            if (notification.SmallIcon == 0)
            {
                throw new ArgumentException("Invalid notification (no valid small icon)");
            }
            lock (shown)
            {
                Cancel(id);
                shown.Add(new KeyValuePair<int, Notification>(id, notification));
            }
        }

        public void Cancel(int id)
        {
            lock (shown)
            {
                shown.RemoveAll(n => n.Key == id);
            }
        }

        // What the shade shows: each notification's title and text.
        internal static List<string> Shown()
        {
            lock (instance.shown)
            {
                return instance.shown.Select(n => n.Value.Title + ": " + n.Value.Text).ToList();
            }
        }
    }
}

namespace Android
{
    // The framework's own resources.
    public sealed class Resource
    {
        public sealed class Drawable
        {
            public const int IcDialogInfo = 0x01080001;
        }
    }
}
