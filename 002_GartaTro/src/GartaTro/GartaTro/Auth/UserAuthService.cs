/*
 * Runs interactive sign-in and sign-out against the OIDC client and keeps local state in line with
 * the outcome. Login checks connectivity, clears web view cookies, signs in and stores the tokens.
 * It then accepts only one role id, signing out and clearing the tokens otherwise. Logout signs
 * out on the server first and wipes local state only on success: tokens, push registration, the
 * sync cache, queued HTTP jobs, the context holder's non-public properties, the stored client
 * style and the theme colours. Both methods turn exceptions into a result value instead of
 * throwing.
 */
namespace GartaTro.Auth
{
    using System;
    using System.Threading.Tasks;
    using Autofac;
    using IdentityModel.OidcClient;
    using GartaTro.BackgroundJobs;
    using GartaTro.Cache;
    using GartaTro.Enums;
    using GartaTro.Logger;
    using GartaTro.Models;
    using GartaTro.Services;

    using Xamarin.Essentials;
    using GartaTro.Core;

    public class UserAuthService : IUserAuthService
    {
        private readonly IOidcClient authClient;
        private readonly IPushNotificationService notificationService;
        private readonly ContextHolder contextHolder;
        private readonly ILoggerService logService;
        private readonly IPreferences preferences;
        private readonly IMachine machine;
        private readonly ICookieStore cookieStore;
        private readonly ITokenStore tokenStore;
        private IJobScheduler<HttpRequestJob> jobScheduler;

        private ICacheProxy cacheProxy;

        public IJobScheduler<HttpRequestJob> JobScheduler
        {
            // Resolved from the app container on first use unless a value was assigned through the
            // setter; CacheProxy works the same way.
            get { return this.jobScheduler ?? (this.jobScheduler = App.DiContainer.Resolve<IJobScheduler<HttpRequestJob>>()); }
            set { this.jobScheduler = value; }
        }

        public ICacheProxy CacheProxy
        {
            get { return this.cacheProxy ?? (this.cacheProxy = App.DiContainer.Resolve<ICacheProxy>()); }
            set { this.cacheProxy = value; }
        }

        public UserAuthService(IOidcClient authClient, IPreferences preferences, IPushNotificationService notificationService, ContextHolder contextHolder, Func<string, ILoggerService> logServiceFactory, ICookieStore cookieStore, IMachine machine, ITokenStore tokenStore)
        {
            this.authClient = authClient;
            this.preferences = preferences;
            this.notificationService = notificationService;
            this.contextHolder = contextHolder;
            this.logService = logServiceFactory.Invoke("PCFS.UserAuthService");
            this.cookieStore = cookieStore;
            this.machine = machine;
            this.tokenStore = tokenStore;
        }

        /// <inheritdoc />
        public async Task<Login> PerformLoginAsync()
        {
            // Checked before the try, so no cookies are cleared and no login window opens when
            // offline.
            if (!this.machine.IsInternetAvailable())
            {
                return Login.NoNetwork;
            }

            try
            {
                // A false result is only logged, and the login still proceeds.
                var webViewClearResult = await this.cookieStore.ClearAsync();
                if (!webViewClearResult)
                {
                    this.logService.Warn("Failed to clear webview cookies!");
                    // Keep going since it's the only issue we have here
                }

                var loginResult = await this.authClient.LoginAsync(new LoginRequest());
                if (loginResult.IsError)
                {
                    this.logService.Error("Unable to login!");
                    // Thrown only to reach the catch below, which logs it and returns Failed.
                    throw new PermissionException(loginResult.Error);
                }

                this.logService.Trace("Saving authentication token data");
                // SaveTokens can also throw, for blank tokens or a missing claim, and that too
                // ends as Failed.
                this.tokenStore.SaveTokens(
                    accessToken: loginResult.AccessToken,
                    refreshToken: loginResult.RefreshToken);

                // RoleId is read back from the preferences just written, so a role claim that does
                // not parse arrives here as 0.
                var validationResult = this.ValidateUserRole(this.tokenStore.RoleId);
                if (validationResult != Login.Success)
                {
                    this.logService.Error("Invalid user data, logging out");
                    // A user with the wrong role is signed out on the server and locally, so no
                    // tokens remain stored, and the validation result is returned.
                    await this.authClient.LogoutAsync();
                    this.tokenStore.Clear();
                }

                return validationResult;
            }
            catch (Exception e)
            {
                this.logService.LogException(e);
                return Login.Failed;
            }
        }

        /// <inheritdoc />
        public async Task<Logout> PerformLogoutAsync()
        {
            try
            {
                if (!this.machine.IsInternetAvailable())
                {
                    return Logout.NoInternet;
                }

                // If the server logout errors, nothing local is cleared and the user stays signed
                // in on the device.
                var logoutResponse = await this.authClient.LogoutAsync();
                if (logoutResponse.IsError)
                {
                    return Logout.Unsuccess;
                }

                this.logService.Info("Clearing application data");
                this.tokenStore.Clear();

                this.notificationService.Unregister();

                // The getter resolves lazily, so this is null only if the container or the setter
                // supplied null.
                if (this.CacheProxy != null)
                {
                    await this.CacheProxy.ClearCacheForSync();
                }

                this.JobScheduler.RemoveAllJobs();

                // Uses reflection to set every non-public instance property of ContextHolder to
                // null; public properties are left as they are.
                foreach (var prop in typeof(ContextHolder).GetProperties(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance))
                {
                    prop.SetValue(this.contextHolder, null);
                }

                if (this.preferences.ContainsKey(GlobalConstants.PreferencesKey.ClientStylePreference))
                {
                    this.preferences.Remove(GlobalConstants.PreferencesKey.ClientStylePreference);
                }

                // The resource changes run on the main thread. Each themed key is reset to its
                // default, and menuBackground takes the default primary light colour.
                this.machine.BeginInvokeOnMainThread(
                    () =>
                    {
                        this.machine.CurrentApplication.Resources["primaryColor"] = this.machine.CurrentApplication.Resources["defaultPrimaryColor"];
                        this.machine.CurrentApplication.Resources["primaryLight"] = this.machine.CurrentApplication.Resources["defaultPrimaryLight"];
                        this.machine.CurrentApplication.Resources["menuBackground"] = this.machine.CurrentApplication.Resources["defaultPrimaryLight"];
                        this.machine.CurrentApplication.Resources["secondaryColor"] = this.machine.CurrentApplication.Resources["defaultSecondaryColor"];
                    });

                return Logout.Success;
            }
            catch (Exception e)
            {
                this.logService.LogException(e);
                return Logout.Unsuccess;
            }
        }

        private Login ValidateUserRole(int roleId)
        {
            // Exactly one role id is accepted. Any other, including 0 from a missing or unparsable
            // claim, yields UnAuthorized.
            return (roleId == GlobalConstants.AccessibleRoleId) ? Login.Success : Login.UnAuthorized;
        }
    }
}
