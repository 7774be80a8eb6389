/*
 * End-to-end tests of the dashboard, flyout menu, staff list, PIN screen and in-progress resume.
 * Each test opens a PhoneSession already on the dashboard and drives it with text commands such as
 * "tap", "type" and "back". Wait and Do hand back the rendered screen text, which the assertions
 * search for labels, page markers and names. The only shared piece is Pin, which every PIN entry
 * in this file goes through. Each session is disposed at the end of its using block, so no state
 * carries from one test to the next.
 */
using System;
using System.Linq;
using GartaTro.Locale;
using Xunit;

namespace GartaTro.Tests
{
    public class ShellTests
    {
        /// <summary>
        /// Enters a PIN the way a user does: one tap per digit, then the confirm icon. It does not
        /// wait for anything, so each caller waits for the page it expects next.
        /// </summary>
        static void Pin(PhoneSession phone, string digits)
        {
            foreach (var digit in digits)
            {
                phone.Do("tap " + digit);
            }
            phone.Do("tap correctIcon");
        }

        [Fact]
        public void J7_DashboardTilesByNameAndFlyoutEntries()
        {
            using (var phone = PhoneSession.OnDashboard())
            {
                var screen = phone.Wait(Strings.DashboardPage_Refrigeration);
                var names = new[] { "Batch Traceability", "Cleaning Checklist", "Cooling Log", "Delivery Check", "Hot Holding" };
                // Compares each tile name with the one before it, so the five tiles must appear on
                // screen in the listed, alphabetical order; with i starting at 1 there are four
                // comparisons.
                for (var i = 1; i < names.Length; i++)
                {
                    // The whole screen text is the failure message, so a broken order shows what
                    // was actually drawn.
                    Assert.True(screen.IndexOf(names[i - 1], StringComparison.Ordinal) < screen.IndexOf(names[i], StringComparison.Ordinal), screen);
                }

                phone.Do("tap hamburgerWhiteIcon");
                screen = phone.Wait("FlyoutMenuPage");
                // The flyout must list every module tile as well as the fixed entries; "v1." is
                // matched as a prefix, so any version starting with it passes.
                foreach (var entry in names.Concat(new[] { Strings.FlyoutPage_Dashboard, Strings.FlyoutMenu_Sync, Strings.FlyoutMenu_Notifications, Strings.FlyoutMenu_Settings, "v1." }))
                {
                    Assert.Contains(entry, screen);
                }

                // Sync twice: the second tap is on the sync page already and pushes nothing more.
                phone.Do("tap " + Strings.FlyoutMenu_Sync);
                phone.Wait("SyncingPage");
                phone.Do("tap hamburgerWhiteIcon");
                phone.Wait("FlyoutMenuPage");
                phone.Do("tap " + Strings.FlyoutMenu_Sync);
                phone.Wait("SyncingPage");
                phone.Do("back");
                phone.Wait("DashboardPage");

                phone.Do("tap hamburgerWhiteIcon");
                phone.Wait("FlyoutMenuPage");
                phone.Do("tap " + Strings.FlyoutMenu_Settings);
                phone.Wait("SettingsPage");
                // The flyout is reached again from the settings page, and its dashboard entry must
                // lead back to the dashboard.
                phone.Do("tap hamburgerWhiteIcon");
                phone.Wait("FlyoutMenuPage");
                phone.Do("tap " + Strings.FlyoutPage_Dashboard);
                phone.Wait("DashboardPage");
            }
        }

        [Fact]
        public void J8_ModuleListsItsStaffAndSearchNarrowsIt()
        {
            using (var phone = PhoneSession.OnDashboard())
            {
                phone.Do("tap Cooling Log");
                var screen = phone.Wait(Strings.StorePinPage_Title);
                Assert.Contains("Cooling Log", screen);
                Assert.Contains("Chloe Dubois", screen);

                // A query that matches no one must hide names that were listed before.
                screen = phone.Do("type " + Strings.Global_Search + " zz");
                Assert.DoesNotContain("Anna Berg", screen);
                // The lowercase query still matches capitalised names, so the filter ignores case,
                // and it leaves out the staff member whose name lacks the letters.
                screen = phone.Do("type " + Strings.Global_Search + " be");
                Assert.Contains("Anna Berg", screen);
                Assert.Contains("Ben Ortiz", screen);
                Assert.DoesNotContain("Chloe Dubois", screen);
                screen = phone.Do("type " + Strings.Global_Search + " Ben");
                Assert.DoesNotContain("Anna Berg", screen);

                phone.Do("tap Ben Ortiz");
                phone.Wait("PinUnlockPage");
            }
        }

        [Fact]
        public void J9_RightPinStartsModuleAndWrongPinIsRefused()
        {
            using (var phone = PhoneSession.OnDashboard())
            {
                phone.Do("tap Delivery Check");
                phone.Wait(Strings.StorePinPage_Title);
                phone.Do("tap Chloe Dubois");
                phone.Wait("PinUnlockPage");

                // A three-digit PIN is sent first, then a wrong four-digit one; only after these
                // does the test require the error text while the PIN page is still showing.
                Pin(phone, "258");
                Pin(phone, "2581");
                var screen = phone.Wait(Strings.PinUnLockPage_ErrorPinText);
                Assert.Contains("PinUnlockPage", screen);

                // The correct PIN takes the user straight to the module's first step.
                Pin(phone, "2580");
                phone.Wait("Select the delivery type");
            }
        }

        [Fact]
        public void J10_TimerLeftInProgressIsResumedOrStartedAfresh()
        {
            using (var phone = PhoneSession.OnDashboard())
            {
                phone.Do("tap Cooling Log");
                phone.Wait("Anna Berg");
                phone.Do("tap Anna Berg");
                phone.Wait("PinUnlockPage");
                Pin(phone, "1234");
                phone.Wait("Chicken Breast");
                phone.Do("tap Chicken Breast");
                phone.Wait("Probe the product before cooling");
                phone.Do("type entryView 60");
                phone.Do("tap " + Strings.Global_Next);
                phone.Wait(Strings.TimerPage_StartTimer);
                // The timer is started and the module left at once, so a log stays in progress for
                // this staff member.
                phone.Do("tap " + Strings.TimerPage_StartTimer);
                phone.Do("tap " + Strings.Global_GoToDashboard);
                phone.Wait("DashboardPage");

                phone.Do("tap Cooling Log");
                phone.Wait("Anna Berg");
                phone.Do("tap Anna Berg");
                phone.Wait("PinUnlockPage");
                Pin(phone, "1234");
                // Re-entering the same module as the same person now shows the in-progress page
                // instead of the module's first step.
                var screen = phone.Wait(Strings.InProgressModule_StartNew);
                Assert.Contains(Strings.InProgressModulePage_Title, screen);

                // Tapping the person's row resumes at the timer step, where a Stop button proves
                // the timer is still running.
                phone.Do("tap Anna Berg");
                screen = phone.Wait("Start the cooling timer");
                Assert.Contains(Strings.TimerPage_StopTimer, screen);
                phone.Do("back");
                phone.Wait(Strings.InProgressModule_StartNew);

                // Starting afresh opens the module's first step instead.
                phone.Do("tap " + Strings.InProgressModule_StartNew);
                phone.Wait("Select the product to cool");
            }
        }
    }
}
