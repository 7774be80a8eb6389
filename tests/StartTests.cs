/*
 * End-to-end tests of the start-up route and of the login errors. Each test restarts the app
 * inside one session, so the screen shown after a restart depends on how far the previous run got:
 * login, sync or dashboard.
 */
using GartaTro.Locale;
using Xunit;

namespace GartaTro.Tests
{
    public class StartTests
    {
        [Fact]
        public void J1_SplashRoutesToLoginThenSyncThenDashboard()
        {
            using (var phone = new PhoneSession())
            {
                Assert.Contains("=== LoginPage", phone.Wait("Store"));
                phone.Do("tap Store");
                phone.Wait("SyncingPage");

                // A restart during the first sync comes back to the syncing page, not to login.
                phone.RestartPhone();
                phone.Wait("SyncingPage");
                // Next is tapped only once it is enabled; after that the sync is done and leads to
                // the dashboard.
                phone.TapWhenEnabled(Strings.Global_Next);
                phone.Wait("DashboardPage");

                phone.RestartPhone();
                // The status bar is drawn in the client's colour (stubs/Server/seed.json).
                Assert.Contains("* status bar: #1F6F8B", phone.Wait("DashboardPage"));
            }
        }

        [Fact]
        public void J2_OtherAccountIsRefusedAndNoNetworkIsSaid()
        {
            using (var phone = new PhoneSession(account: "other"))
            {
                phone.Wait("Store");
                phone.Do("tap Store");
                Assert.Contains(Strings.Global_Unauthorised, phone.Wait("ALERT"));
                phone.Do("tap " + Strings.Global_Ok);
                phone.RestartPhone();
                Assert.Contains("=== LoginPage", phone.Wait("Store"));

                // With the network off, the same login tap reports a connection error, not a
                // refusal.
                phone.Do("network off");
                phone.Do("tap Store");
                Assert.Contains(Strings.Global_InternetConnectionError, phone.Wait("ALERT"));
            }
        }
    }
}
