using GartaTro.Models;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GartaTro.Droid.Services
{
    // The push messaging service: keeps the device's token and hands an incoming push to the notification views.
    public static class PushReceiver
    {
        public static void OnNewToken(string token)
        {
            Preferences.Set(GlobalConstants.PreferencesKey.AzureDeviceToken, token);
        }

        public static void OnMessageReceived(string json)
        {
            var notification = JsonConvert.DeserializeObject<NotificationsListDisplayModel>(json);
            Device.BeginInvokeOnMainThread(() => MessagingCenter.Send<string, NotificationsListDisplayModel>(
                GlobalConstants.MessagingCenterMessageKeys.NotificationMessageCenterKey,
                GlobalConstants.MessagingCenterMessageKeys.NotificationMessageCenterSubscriberKey,
                notification));
        }
    }
}
