/*
 * Firebase calls these overrides: a new token is saved to Preferences, and a data message's JSON
 * payload becomes a NotificationsListDisplayModel sent through MessagingCenter.
 */
using Android.App;
using Firebase.Messaging;
using GartaTro.Models;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GartaTro.Droid.Services
{
    // The push messaging service: keeps the device's token and hands an incoming push to the notification views.
    [Service]
    public class PushReceiver : FirebaseMessagingService
    {
        public override void OnNewToken(string token)
        {
            Preferences.Set(GlobalConstants.PreferencesKey.AzureDeviceToken, token);
        }

        public override void OnMessageReceived(RemoteMessage message)
        {
            var notification = JsonConvert.DeserializeObject<NotificationsListDisplayModel>(message.Data[MainActivity.NotificationExtra]);
            // Firebase calls this off the UI thread, so the send is posted to the main thread;
            // subscribers must register with sender type string and the subscriber-key message.
            Device.BeginInvokeOnMainThread(() => MessagingCenter.Send<string, NotificationsListDisplayModel>(
                GlobalConstants.MessagingCenterMessageKeys.NotificationMessageCenterKey,
                GlobalConstants.MessagingCenterMessageKeys.NotificationMessageCenterSubscriberKey,
                notification));
        }
    }
}
