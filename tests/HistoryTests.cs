/*
 * Checks the staff log history screens, the display of logged signatures and photos, batch photos
 * fetched on tap, and parts of the settings pages, all through a PhoneSession. OpenHistory reaches
 * a module's history from the flyout menu. Until polls the screen, because these pages fill in
 * after they appear. Images show on screen as "[image: N bytes]", so a photo still showing the
 * bundled download icon is recognised by the icon's byte length and a downloaded photo by any
 * other size. J24 first creates a log of its own, so the history holds today's entry beside a
 * seeded older one.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using GartaTro.Locale;
using Xunit;

namespace GartaTro.Tests
{
    public class HistoryTests
    {
        /// <summary>
        /// Placeholder text of the staff picker, passed to "pick" to choose a staff member or reset
        /// the choice.
        /// </summary>
        const string Staff = "Select a staff member";

        static void OpenHistory(PhoneSession phone, string module)
        {
            phone.Do("tap hamburgerWhiteIcon");
            phone.Do("tap " + module);
            // Blocks until the history page is on screen.
            phone.Wait("StaffLogHistoryPage");
        }

        // Shows the screen again until it passes the check (the page loads on its own).
        static void Until(PhoneSession phone, Func<string, bool> check)
        {
            // Runs up to 150 rounds of 200 ms plus a refresh each, about 30 seconds; the current
            // screen is tried before the first refresh.
            for (var i = 0; i < 150 && !check(phone.Screen); i++)
            {
                Thread.Sleep(200);
                phone.Do("show");
            }
            // On timeout the last screen text becomes the failure message.
            Assert.True(check(phone.Screen), phone.Screen);
        }

        [Fact]
        public void J24_HistoryByDateAndStaffWithNestedLoopAnswers()
        {
            using (var phone = PhoneSession.OnDashboard())
            {
                // Anna logs two dishes in Hot Holding's loop; the server holds Ben's log of two days ago.
                phone.Do("tap Hot Holding");
                phone.Wait("Anna Berg");
                phone.Do("tap Anna Berg");
                // Enters the PIN one digit at a time, then confirms with the tick icon.
                foreach (var digit in "1234")
                {
                    phone.Do("tap " + digit);
                }
                phone.Do("tap correctIcon");
                phone.Wait("Beef stew");
                phone.Do("tap Beef stew");
                phone.Wait("entryView");
                phone.Do("type entryView 70");
                // loopBtn starts another round of the dish step, so the log holds two nested
                // answers, 70 and 65.
                phone.Do("tap loopBtn");
                phone.Wait("Tomato soup");
                phone.Do("tap Tomato soup");
                phone.Wait("entryView");
                phone.Do("type entryView 65");
                phone.Do("tap nextBtn");
                phone.Wait("DateTimePage");
                phone.Do("tap nextBtn");
                phone.Wait("SignaturePage");
                phone.Do("tap signatureView");
                phone.Do("tap nextBtn");
                phone.Wait("DashboardPage");

                OpenHistory(phone, "Hot Holding");
                // Both the new log and the seeded one must be listed before any filter is tried.
                Until(phone, s => s.Contains("  Anna Berg") && s.Contains("  Ben Ortiz"));

                // Dates are formatted as the pickers show them; AddHours(-168) lands on the same
                // date as seven days back.
                var today = DateTime.Now.ToString("yyyy-MM-dd");
                var yesterday = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
                var weekAgo = DateTime.Now.AddHours(-168).ToString("yyyy-MM-dd");
                var eightDaysAgo = DateTime.Now.AddDays(-8).ToString("yyyy-MM-dd");

                phone.Do("pick " + Staff + " Ben Ortiz");
                // With the staff filter on, only one row remains and there is no second item.
                Until(phone, s => s.Contains("  Ben Ortiz") && !s.Contains("- item 2"));
                // Dates changed under a staff filter keep it.
                phone.Do("pick " + weekAgo + " " + eightDaysAgo);
                // "(busy)" marks a reload, so waiting for it to clear makes the next check see the
                // refreshed list, which must still have a single row.
                Until(phone, s => !s.Contains("(busy)"));
                Assert.DoesNotContain("- item 2", phone.Screen);
                // Restores the earlier date, then resets the staff filter to All, so both logs are
                // listed again.
                phone.Do("pick " + eightDaysAgo + " " + weekAgo);
                Until(phone, s => !s.Contains("(busy)"));
                phone.Do("pick Ben Ortiz " + Strings.Global_All);
                Until(phone, s => s.Contains("- item 2"));

                // After this date change, the test expects only the older seeded log, as a single
                // row.
                phone.Do("pick " + today + " " + yesterday);
                Until(phone, s => s.Contains("  Ben Ortiz") && !s.Contains("- item 2"));

                // From after To is refused.
                phone.Do("pick " + weekAgo + " " + today);
                // The alert carries the invalid-date message, and Cancel dismisses it.
                Assert.Contains(Strings.StaffLogHistory_InValidDateMessage, phone.Wait("ALERT"));
                phone.Do("tap " + Strings.Global_Cancel);
                phone.Do("pick " + yesterday + " " + today);
                // Now only the log created above is expected, as a single row.
                Until(phone, s => s.Contains("  Anna Berg") && !s.Contains("- item 2"));

                phone.Do("tap Anna Berg");
                phone.Wait(Strings.LogDetailsPage_Title);
                // The nested loop answers are listed under Dishes with both readings in °C.
                phone.Do("tap Dishes");
                var dishes = phone.Wait("Tomato soup");
                Assert.Contains("Beef stew", dishes);
                Assert.Contains("70°C", dishes);
                Assert.Contains("65°C", dishes);
            }
        }

        [Fact]
        public void J25_LoggedSignatureAndPhotosDownloadedOnTap()
        {
            // Byte length of the embedded download icon. A row showing exactly this size is still
            // the placeholder and not a photo.
            var icon = typeof(GartaTro.App).Assembly.GetManifestResourceStream(PngConstants.DownloadIcon).Length;
            using (var phone = PhoneSession.OnDashboard())
            {
                OpenHistory(phone, "Cleaning Checklist");
                phone.Wait("Chloe Dubois");
                phone.Do("tap Chloe Dubois");
                phone.Wait(Strings.LogDetailsPage_Title);
                phone.Do("tap Cleaning Checks");
                var checks = phone.Wait("Worktops sanitised");
                Assert.Contains("Floors mopped", checks);
                phone.Do("back");

                phone.Wait("Cleaned By");
                phone.Do("tap Cleaned By");
                // The signature view shows an image element.
                Assert.Contains("(image", phone.Wait("SignatureLogViewPage"));
                phone.Do("back");

                // Photos not taken on this phone show the download icon; a tap downloads one, the next opens it.
                phone.Wait("Cleaned Area Photo");
                phone.Do("tap Cleaned Area Photo");
                var notDownloaded = "[image: " + icon + " bytes]";
                var photos = phone.Wait("PhotoLogPage");
                // The seeded log has two photos, and neither is on this phone yet.
                Assert.Equal(2, photos.Split('\n').Count(l => l.Trim() == notDownloaded));
                phone.Do("tap " + notDownloaded);
                // After one tap exactly one placeholder remains; the other row now shows the
                // downloaded photo's own size.
                Until(phone, s => s.Split('\n').Count(l => l.Trim() == notDownloaded) == 1);
                var downloaded = phone.Screen.Split('\n').Select(l => l.Trim()).First(l => l.StartsWith("[image: ") && l != notDownloaded);
                phone.Do("tap " + downloaded);
                // The preview must show the same image: "[image: N bytes]" without its prefix and
                // closing bracket gives "N bytes", expected inside "(image #Image: N bytes)".
                Assert.Contains("(image #Image: " + downloaded.Substring("[image: ".Length).TrimEnd(']') + ")", phone.Wait("ImagePreviewPage"));
            }
        }

        // A batch from the server names its photos: a tap downloads one, the next tap opens the gallery.
        [Fact]
        public void J25_BatchPhotosDownloadOnTapThenOpenTheGallery()
        {
            using (var phone = PhoneSession.OnDashboard())
            {
                phone.StartModule("Batch Traceability", "Select the batch status");
                phone.Do("tap Freezing");
                phone.Wait("[Button: " + Strings.TraceabilityPage_Existing + "]");
                phone.Do("tap " + Strings.TraceabilityPage_Existing);
                // The first image row in the list is still a placeholder, since nothing has been
                // downloaded.
                var notDownloaded = phone.Wait("MLK-2231").Split('\n').First(l => l.Contains("[image:")).Trim();
                // The first time the list appears, its rows name their product.
                Assert.Contains("Whole Milk", phone.Screen);
                phone.Do("tap " + notDownloaded);
                // Waits until only one row still matches the placeholder text, which means one
                // photo has arrived.
                Until(phone, screen => screen.Split('\n').Count(l => l.Trim() == notDownloaded) == 1);
                var downloaded = phone.Screen.Split('\n').First(l => l.Contains("[image:") && l.Trim() != notDownloaded).Trim();
                phone.Do("tap " + downloaded);
                // Trimming the brackets turns "[image: N bytes]" into "image: N bytes", which the
                // gallery is expected to show in parentheses.
                Assert.Contains("(" + downloaded.Trim('[', ']') + ")", phone.Wait("ImageGalleryPage"));

                // Once the batch is updated, its other photo is still downloaded on tap.
                phone.Do("back");
                phone.Wait("MLK-2231");
                // Opening the batch and finishing it under Freezing sends an update; the Closing
                // walk then lists the batch again.
                phone.Do("tap MLK-2231");
                phone.Wait("Label the batch");
                phone.Do("tap " + Strings.Global_Finish);
                phone.Wait("DashboardPage");
                phone.StartModule("Batch Traceability", "Select the batch status");
                phone.Do("tap Closing");
                phone.Wait("MLK-2231");
                phone.Do("tap " + notDownloaded);
                // Tapping the remaining placeholder downloads it too, so two image rows now differ
                // from the placeholder text.
                Until(phone, screen => screen.Split('\n').Count(l => l.Contains("[image:") && l.Trim() != notDownloaded) == 2);
            }
        }

        [Fact]
        public void J31_SettingsSiteLinksAndLogFileUpload()
        {
            using (var phone = PhoneSession.OnDashboard())
            {
                phone.Do("tap hamburgerWhiteIcon");
                phone.Do("tap " + Strings.FlyoutMenu_Settings);
                phone.Wait("SettingsPage");
                phone.Do("tap Site");
                // The site page must show the seeded site's name, address and contact email.
                var site = phone.Wait("Garta Central Kitchen");
                Assert.Contains("12 Harbour Road", site);
                Assert.Contains("kitchen@gartafoods.example", site);
                phone.Do("back");

                phone.Wait(Strings.SettingsPage_About);
                phone.Do("tap " + Strings.SettingsPage_About);
                phone.Wait(Strings.SettingsPage_PrivacyPolicy);
                // Each link tap is reported as opened outside the page; Do returns the screen text
                // with that notice.
                Assert.Contains("* opened: http://127.0.0.1:5080/privacy", phone.Do("tap " + Strings.SettingsPage_PrivacyPolicy));
                Assert.Contains("* opened: http://127.0.0.1:5080/terms", phone.Do("tap " + Strings.SettingsPage_TermsNConditions));
                phone.Do("back");

                phone.Wait(Strings.Settings_ListItem_DumpLogFile);
                phone.Do("tap " + Strings.Settings_ListItem_DumpLogFile);
                var folder = Path.Combine(phone.DataDirectory, "server", "logfiles");
                // Polls up to 300 times at 100 ms, about 30 seconds, until the upload folder
                // exists and holds a file.
                for (var i = 0; i < 300 && !(Directory.Exists(folder) && Directory.GetFiles(folder).Length > 0); i++)
                {
                    Thread.Sleep(100);
                }
                // Single also requires that exactly one log file was uploaded.
                Assert.Contains("GartaTro", File.ReadAllText(Directory.GetFiles(folder).Single()));
            }
        }
    }
}
