/*
 * Tests sign-in sessions in two ways. Most tests run end to end through PhoneSession and read the
 * phone's preferences.json and the server's data file to see what the app stored and sent.
 * TokensClearedAtLogoutAreNotRefreshedBack runs in process: TokenStore and TokenRefresher are
 * wired to a hand-made OIDC client and to preferences that report each removal. Two events and the
 * removal hook line the refresher's loop up with the store's Clear, so the race is hit every time
 * instead of by chance.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GartaTro.Auth;
using GartaTro.Core;
using GartaTro.Locale;
using GartaTro.Logger;
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Results;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GartaTro.Tests
{
    public class SessionTests
    {
        // The app's preference, as the phone keeps it in its data folder (null when not set).
        static string Preference(PhoneSession phone, string key)
        {
            // The file may be missing or only half written, so a read is retried. The exception
            // filter catches failures while i is 0 to 19, so the 21st failed read is thrown. A
            // missing key reads back as null.
            for (var i = 0; ; i++)
            {
                try
                {
                    return (string)JObject.Parse(File.ReadAllText(Path.Combine(phone.DataDirectory, "phone", "preferences.json")))[key];
                }
                catch (Exception) when (i < 20)
                {
                    Thread.Sleep(100);
                }
            }
        }

        static bool IsDismissedOnServer(PhoneSession phone, int notificationId)
        {
            var text = File.ReadAllText(phone.ServerDataFile);
            // First throws if the id is absent, and the bool cast throws if IsDismissed is null.
            return (bool)JObject.Parse(text)["Notifications"].First(n => (int)n["NotificationID"] == notificationId)["IsDismissed"];
        }

        static int Count(string screen, string text)
        {
            // Regex.Escape makes brackets and other symbols match literally. For example, ":
            // correctIcon]" counts each row marked with that icon.
            return Regex.Matches(screen, Regex.Escape(text)).Count;
        }

        [Fact]
        public void J3_TokenIsRefreshedQuietlyAndARefusedRefreshOpensLogin()
        {
            // Tokens live 25 s and the app refreshes them 20 s before they expire.
            using (var phone = PhoneSession.OnDashboard(tokenLifetime: "25"))
            {
                var dashboard = phone.Do("show");
                var token = Preference(phone, GlobalConstants.PreferencesKey.AuthenticationToken);
                PhoneSession.Until(() => Preference(phone, GlobalConstants.PreferencesKey.AuthenticationToken) != token);
                // The screen taken before the refresh must equal the one after, so the refresh
                // changed nothing the user could see.
                Assert.Equal(dashboard, phone.Do("show"));

                // Reopened once the token is due: the splash screen gives the refresher its time.
                phone.Do("sleep");
                Thread.Sleep(6000);
                phone.RestartPhone();
                phone.Wait("DashboardPage");

                // The server is started again with no memory of the refresh token: the refresh is refused.
                phone.StopServer();
                Directory.Delete(Path.Combine(phone.DataDirectory, "server"), true);
                phone.StartServer(tokenLifetime: "25");
                // Matching the "=== " form confirms the login page is the page shown, not just
                // text naming it.
                Assert.Contains("=== LoginPage", phone.Wait("LoginPage", 60));
                Assert.Null(Preference(phone, GlobalConstants.PreferencesKey.RefreshToken));
            }
        }

        [Fact]
        public void J4_LogoutNeedsTheNetworkThenClearsTheSession()
        {
            using (var phone = PhoneSession.OnDashboard())
            {
                phone.Do("tap hamburgerWhiteIcon");
                phone.Do("tap " + Strings.FlyoutMenu_Settings);
                phone.Do("tap Site");
                // With the network off, logout only raises an alert, and the token is still stored
                // after it is dismissed.
                phone.Do("network off");
                phone.Do("tap " + Strings.Logout_String);
                Assert.Contains(Strings.Logout_No_Internet, phone.Wait("ALERT"));
                phone.Do("tap " + Strings.Global_Dismiss);
                Assert.NotNull(Preference(phone, GlobalConstants.PreferencesKey.AuthenticationToken));

                phone.Do("network on");
                phone.Do("tap " + Strings.Logout_String);
                phone.Wait("LoginPage");
                Assert.Null(Preference(phone, GlobalConstants.PreferencesKey.AuthenticationToken));
                Assert.Null(Preference(phone, GlobalConstants.PreferencesKey.RefreshToken));
                phone.RestartPhone();
                // After the restart the app still opens on login, so the cleared tokens were not
                // brought back.
                Assert.Contains("=== LoginPage", phone.Wait("Store"));
            }
        }

        [Fact]
        public void J5_SyncFailsOfflineAndCompletesWithTheServersData()
        {
            using (var phone = PhoneSession.OnDashboard())
            {
                Assert.Contains("Delivery Check", phone.Wait("Refrigeration"));
                Assert.Contains("Batch Traceability", phone.Screen);

                // Synced with no network: every row fails.
                phone.Do("network off");
                phone.Do("tap hamburgerWhiteIcon");
                phone.Do("tap " + Strings.FlyoutMenu_Sync);
                // The sync is finished once no control is shown disabled. Every item row must then
                // carry the failure icon.
                PhoneSession.Until(() => !phone.Do("show").Contains("(disabled)"));
                Assert.Equal(Count(phone.Screen, "- item"), Count(phone.Screen, ": incorrectIcon]"));

                phone.Do("network on");
                phone.Do("tap " + Strings.SyncingPage_SyncAll);
                PhoneSession.Until(() => !phone.Do("show").Contains("(disabled)") && !phone.Screen.Contains("incorrectIcon"));
                // Fourteen sync rows are expected to succeed here, with no failure icon left.
                Assert.Equal(14, Count(phone.Screen, ": correctIcon]"));
                Assert.Contains(Strings.SyncLineItem_Staff, phone.Screen);
                phone.Do("tap " + Strings.Global_Next);
                Assert.Contains("Cleaning Checklist", phone.Wait("DashboardPage"));
            }
        }

        [Fact]
        public void J6_DismissalMadeOfflineIsSentWhenTheNetworkIsBack()
        {
            using (var phone = PhoneSession.OnDashboard())
            {
                phone.Do("network off");
                phone.Do("tap notificationIcon");
                phone.Do("tap Weekly deep clean");
                phone.Do("tap notificationCompletionButton");
                // The dismissal takes the alert off the list at once, even with no network.
                Assert.DoesNotContain("Weekly deep clean", phone.Wait("NotificationsListPage"));

                // The queued request survives the app going to sleep and coming back.
                phone.Do("sleep");
                phone.Do("resume");
                // After a second the server must still show the alert undismissed, so sending
                // waited for the network and did not happen while offline.
                Thread.Sleep(1000);
                Assert.False(IsDismissedOnServer(phone, 2));
                phone.Do("network on");
                PhoneSession.Until(() => IsDismissedOnServer(phone, 2));
            }
        }

        // The refresher runs on its own thread: here it looks at the tokens just as a logout clears them.
        [Fact]
        public void TokensClearedAtLogoutAreNotRefreshedBack()
        {
            // A fresh app-data folder for this run, so its preferences start empty.
            Xamarin.Essentials.Platform.AppDataDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "gartatro-tests", Guid.NewGuid().ToString("N"))).FullName;
            Func<string, ILoggerService> logger = name => new NLogLogger(name);
            var oidc = new SlowOidcClient();
            var preferences = new WatchedPreferences();
            var store = new TokenStore(logger, new LocalDevice(), preferences);
            var refresher = new TokenRefresher(oidc, logger, new Xamarin.Forms.MessagingCenter(), store);
            // The stored token expires five minutes from now, and "refresh-1" is the refresh token
            // the loop will send.
            store.SaveTokens(SlowOidcClient.Jwt(), "refresh-1");

            Thread loop = null;
            // Runs during Clear, right after the expiry-time key has been removed. It starts the
            // refresher's loop and waits up to 5 s until the loop has asked for a refresh or
            // ended. Because loop must be null, only the first such removal starts a thread.
            preferences.Removed = key =>
            {
                if (key == GlobalConstants.PreferencesKey.TokenExpiryTime && loop == null)
                {
                    loop = new Thread(refresher.OnLoop);
                    loop.Start();
                    SpinWait.SpinUntil(() => oidc.Asked.IsSet || !loop.IsAlive, 5000);
                }
            };
            // Clear finishes while the refresher is blocked inside RefreshTokenAsync. Answer then
            // lets the refresh return "refresh-2", and Join waits for OnLoop to return. If Clear
            // never removed the expiry key, loop stays null and Join throws.
            store.Clear();
            oidc.Answer.Set();
            loop.Join();

            // Both tokens read back as empty strings, so the answer that came in after the clear
            // was not saved.
            Assert.Equal(string.Empty, store.RefreshToken);
            Assert.Equal(string.Empty, store.AuthenticationToken);
        }

        /// <summary>
        /// Re-implements only IPreferences.Remove: the key is removed first and the hook runs
        /// after, so the hook sees it already gone. Only removals made through IPreferences are
        /// reported.
        /// </summary>
        class WatchedPreferences : DevicePreferences, IPreferences
        {
            public Action<string> Removed;

            void IPreferences.Remove(string key)
            {
                Remove(key);
                Removed?.Invoke(key);
            }
        }

        class SlowOidcClient : IOidcClient
        {
            /// <summary>
            /// Asked is set when a refresh is requested. Answer holds that refresh until the test
            /// releases it.
            /// </summary>
            public readonly ManualResetEventSlim Asked = new ManualResetEventSlim();
            public readonly ManualResetEventSlim Answer = new ManualResetEventSlim();

            public static string Jwt()
            {
                // Base64url encoding: standard Base64 with the padding removed and + and /
                // replaced by - and _. The header is alg none and the signature part is empty, so
                // the token ends with a dot. exp is in Unix seconds.
                Func<string, string> part = json => Convert.ToBase64String(Encoding.UTF8.GetBytes(json)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
                var exp = DateTimeOffset.UtcNow.AddMinutes(5).ToUnixTimeSeconds();
                return part("{\"alg\":\"none\"}") + "." + part("{\"extension_siteid\":\"10\",\"extension_clientid\":\"1\",\"extension_roleid\":\"6\",\"exp\":" + exp + "}") + ".";
            }

            public Task<LoginResult> LoginAsync(LoginRequest request = null, CancellationToken cancellationToken = default)
            {
                // Only refreshes are used in this test, so login and logout throw.
                throw new NotSupportedException();
            }

            public Task<LogoutResult> LogoutAsync(LogoutRequest request = null, CancellationToken cancellationToken = default)
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// Blocks the refresher's thread until the test sets Answer. The task is already
            /// complete when it is returned.
            /// </summary>
            public Task<RefreshTokenResult> RefreshTokenAsync(string refreshToken, System.Collections.Generic.IDictionary<string, string> extraParameters = null, CancellationToken cancellationToken = default)
            {
                Asked.Set();
                Answer.Wait();
                return Task.FromResult<RefreshTokenResult>(new Refreshed());
            }

            class Refreshed : RefreshTokenResult
            {
                /// <summary>
                /// Each read builds a new token with a fresh expiry. "refresh-2" makes a saved
                /// answer easy to tell apart from the stored "refresh-1".
                /// </summary>
                public override string AccessToken => Jwt();

                public override string RefreshToken => "refresh-2";
            }
        }
    }
}
