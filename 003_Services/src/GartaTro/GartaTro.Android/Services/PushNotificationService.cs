/*
 * Sends PUT and DELETE requests to a hub registration URL built from the app's base URL and a
 * device token.
 */
using System.Net.Http;
using Autofac;
using Xamarin.Essentials;

namespace GartaTro.Droid.Services
{
    // Registers the device's push token with the notification hub, and drops it again.
    public class PushNotificationService : GartaTro.Services.IPushNotificationService
    {
        /// <summary>
        /// A single static HttpClient shared by every instance and every call.
        /// </summary>
        static readonly HttpClient client = new HttpClient();

        string HubUrl(string token)
        {
            // A base URL "B" and a token "T" give "B/hub/registrations/T"; the settings are
            // resolved again on each call.
            return App.DiContainer.Resolve<IAppSettings>()["AppSettings:BaseUrl"] + "/hub/registrations/" + token;
        }

        public void SendRegistrationToServer(string Token)
        {
            client.PutAsync(HubUrl(Token), new StringContent(string.Empty));
        }

        public void Unregister()
        {
            client.DeleteAsync(HubUrl(Preferences.Get(GlobalConstants.PreferencesKey.AzureDeviceToken, string.Empty)));
        }
    }
}
