// Stand-in for Firebase Cloud Messaging (Xamarin.Firebase.Messaging): the app's messaging service gets this
// install's token once, kept in the app's files, and the data of each push that arrives. The device host starts
// the service and delivers the pushes.
using System;
using System.Collections.Generic;
using System.IO;

namespace Firebase.Messaging
{
    public class FirebaseMessagingService : Android.App.Service
    {
        public virtual void OnNewToken(string token)
        {
        }

        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }

        // An install gets its token the first time the app runs.
        internal void Start(string filesDirectory)
        {
            var file = Path.Combine(filesDirectory, "fcm-token");
            if (!File.Exists(file))
            {
                var token = Guid.NewGuid().ToString("N");
                File.WriteAllText(file, token);
                // Only once per install here; Firebase also calls OnNewToken on refresh.
                OnNewToken(token);
            }
        }
    }

    public class RemoteMessage : Java.Lang.Object
    {
        internal RemoteMessage(IDictionary<string, string> data)
        {
            Data = data;
        }

        public IDictionary<string, string> Data { get; }
    }
}
