/*
 * Backs the login screen with two commands: one runs the interactive sign-in through the auth
 * service, and the other only reports that the option is unavailable. Results reach the screen
 * only through LoginAction, which the view must assign before either command runs.
 */
namespace GartaTro.Auth
{
    using System;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using GartaTro.Commands;
    using GartaTro.Enums;
    using GartaTro.Locale;
    using GartaTro.Services;
    using GartaTro.ViewModels;

    using Xamarin.Essentials;

    public class LoginViewModel : BaseViewModel
    {
        private readonly IUserAuthService userAuthService;
        private IPushNotificationService pushNotificationService;

        /// <summary>
        /// Receives the title, the message and the button label, in that order, for an error
        /// prompt.
        /// </summary>
        public Action<string, string, string> LoginAction;

        public ICommand UserCardClickedCommand { get; set; }

        public ICommand StoreCardClickedCommand { get; set; }

        public LoginViewModel(IUserAuthService userAuthService, IPushNotificationService pushNotificationService)
        {
            this.UserCardClickedCommand = new BlockingUIDelegateCommand(this.UserCardClicked);
            this.StoreCardClickedCommand = new BlockingUIDelegateCommand(this.StoreCardClicked);
            this.userAuthService = userAuthService;
            this.pushNotificationService = pushNotificationService;
        }

        private async Task StoreCardClicked()
        {
            try
            {
                // The loader stays visible for the whole attempt, and the finally block hides it
                // again on success, failure or an exception.
                App.Instance.IsLoaderVisible = true;
                var result = await this.userAuthService?.PerformLoginAsync();
                if (result == Login.Success)
                {
                    // On success, the device token stored in preferences (or an empty string if
                    // none is stored) is sent for push registration before navigating on.
                    pushNotificationService.SendRegistrationToServer(Preferences.Get(GlobalConstants.PreferencesKey.AzureDeviceToken, string.Empty));
                    Navigator.GoToSync();
                    return;
                }
                
                // Every non-success result lands here. NoNetwork gets the connection message, and
                // any other value, such as Failed or UnAuthorized, gets the unauthorised one.
                this.LoginAction.Invoke(
                    Strings.Global_ErrorOccured,
                    (result == Login.NoNetwork) ? Strings.Global_InternetConnectionError : Strings.Global_Unauthorised,
                    Strings.Global_Ok);
            }
            finally
            {
                App.Instance.IsLoaderVisible = false;
            }
        }

        /// <summary>
        /// Starts no login and always reports the option as unavailable.
        /// </summary>
        private async Task UserCardClicked()
        {
            this.LoginAction.Invoke(
                Strings.Global_ErrorOccured,
                Strings.Global_Unavailable,
                Strings.Global_Ok);
        }
    }
}
