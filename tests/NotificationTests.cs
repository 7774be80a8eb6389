/*
 * Drives the whole app through PhoneSession and checks two things: the text screens the phone
 * prints and the JSON data file the server writes. Notification builds a push payload. OnServer
 * and WaitGone poll, because the app's effects reach the server's file and the screen only after a
 * delay. Card cuts a screen into its list items. Each test opens its own session on the dashboard
 * and disposes it at the end, so nothing carries over from one test to the next.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using GartaTro.Locale;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GartaTro.Tests
{
    // J26-J30 on the seed's notifications (an open alarm, an open alert, a resolved alarm) and cabinets.
    public class NotificationTests
    {
        /// <summary>
        /// These texts are matched as substrings of the printed screen, so each must be unique
        /// enough not to appear inside another item.
        /// </summary>
        const string Alarm = "Walk-in Chiller above 5°C (8.0°C)";
        const string Alert = "Weekly deep clean of the prep room is due";
        const string ResolvedAlarm = "Blast Freezer above -15°C (-12.0°C)";
        /// <summary>
        /// The indicator's printed form: while this is on screen, the notification icon shows its
        /// unread badge.
        /// </summary>
        const string Badge = "(BoxView #notificationIndicator)";

        /// <summary>
        /// Returns one-line JSON so it can be typed after "push" or passed through
        /// "--notification". Type 2 is used for alarms and type 1 for alerts, and a null cabinet is
        /// written as JSON null. RaisedOn is one minute before now in UTC, and IsDismissed is
        /// always false.
        /// </summary>
        static string Notification(int id, string text, int type, string cabinet)
        {
            return new JObject
            {
                ["NotificationID"] = id,
                ["NotificationText"] = text,
                ["NotificationTypeID"] = type,
                ["SiteID"] = 10,
                ["RaisedBy"] = "Refrigeration monitor",
                ["RaisedOn"] = DateTime.UtcNow.AddMinutes(-1),
                ["IsDismissed"] = false,
                ["CabinetName"] = cabinet,
            }.ToString(Newtonsoft.Json.Formatting.None);
        }

        // The server's copy of a notification, once it fits.
        static JToken OnServer(PhoneSession phone, int id, Func<JToken, bool> fits)
        {
            // The loop sleeps before every read, so the first check happens after 100 ms, and it
            // gives up after 100 reads (about 10 s). It then returns the last copy even if that
            // copy does not fit, and the caller's assertion reports the failure. First throws if
            // the id is not in the file at all.
            JToken notification = null;
            for (var i = 0; i < 100 && (notification == null || !fits(notification)); i++)
            {
                Thread.Sleep(100);
                notification = JObject.Parse(File.ReadAllText(phone.ServerDataFile))["Notifications"]
                    .First(n => (int)n["NotificationID"] == id);
            }
            return notification;
        }

        static string Card(string screen, string cabinet)
        {
            // Every list item on the screen begins with "- item ", so each piece of the split
            // holds one card. First throws when no card names the cabinet.
            return screen.Split("- item ").First(card => card.Contains(cabinet));
        }

        static string WaitGone(PhoneSession phone, string text)
        {
            // Prints the screen again every 200 ms, up to 100 times (about 20 s), while the text
            // is still there. The final assertion reads phone.Screen, which the last Do refreshed.
            // The screen is returned so callers can check what stayed.
            for (var i = 0; i < 100 && phone.Do("show").Contains(text); i++)
            {
                Thread.Sleep(200);
            }
            Assert.DoesNotContain(text, phone.Screen);
            return phone.Screen;
        }

        [Fact]
        public void J26_PushesUpdateTheListAndBadge_APushOpensItsDetailAtStart()
        {
            using (var phone = PhoneSession.OnDashboard())
            {
                // Before any push, the seed alone must not show the badge.
                Assert.DoesNotContain(Badge, phone.Wait("#notificationIcon"));
                phone.Do("push " + Notification(7, "Blast Freezer door open", 2, "Blast Freezer"));
                phone.Wait(Badge);

                // Opening the list clears the badge, while the seed's open alarm and alert are
                // both listed.
                phone.Do("tap notificationIcon");
                var list = phone.Wait(Alarm);
                Assert.Contains(Alert, list);
                Assert.DoesNotContain(Badge, list);
                phone.Do("tap " + Alert);
                phone.Wait("NotificationDetailPage");
                phone.Do("back");
                phone.Wait("NotificationsListPage");
                // A push that arrives while the list is open both adds the item and raises the
                // badge again.
                phone.Do("push " + Notification(8, "Blast Freezer above -15°C (-14.0°C)", 2, "Blast Freezer"));
                Assert.Contains(Badge, phone.Wait("Blast Freezer above -15°C (-14.0°C)"));
                // A push about a listed notification (dismissed elsewhere) takes it off the list.
                phone.Do("push " + Notification(2, Alert, 1, null));
                Assert.Contains(Alarm, WaitGone(phone, Alert));

                // Each quote in the JSON is escaped with a backslash so the whole payload stays
                // one argument. The app then opens straight on the detail of notification 1, and
                // because it is an alarm (type 2) the button offers Resolve.
                phone.RestartPhone("--notification \"" + Notification(1, Alarm, 2, "Walk-in Chiller").Replace("\"", "\\\"") + "\"");
                var detail = phone.Wait("NotificationDetailPage");
                Assert.Contains(Alarm, detail);
                Assert.Contains("[Button #notificationCompletionButton: " + Strings.Global_Resolve + "]", detail);
            }
        }

        [Fact]
        public void J27_DismissedAlertLeavesTheListAndStaysDismissed()
        {
            using (var phone = PhoneSession.OnDashboard())
            {
                phone.Do("tap notificationIcon");
                phone.Wait(Alert);
                // An alarm is not dismissed but resolved.
                phone.Do("tap " + Alarm);
                phone.Wait("[Button #notificationCompletionButton: " + Strings.Global_Resolve + "]");
                phone.Do("back");
                phone.Wait("NotificationsListPage");

                phone.Do("tap " + Alert);
                phone.Wait("[Button #notificationCompletionButton: " + Strings.Global_Dismiss + "]");
                phone.Do("tap " + Strings.Global_Dismiss);
                phone.Wait("NotificationsListPage");
                Assert.Contains(Alarm, WaitGone(phone, Alert));
                // The cast to bool? turns a missing IsDismissed into null instead of throwing, so
                // OnServer just keeps polling.
                Assert.Equal(true, (bool?)OnServer(phone, 2, n => (bool?)n["IsDismissed"] == true)["IsDismissed"]);

                // After the restart the list is rebuilt from stored or synced data, and the
                // dismissed alert must still be missing from it.
                phone.RestartPhone();
                phone.Wait("#notificationIcon");
                phone.Do("tap notificationIcon");
                Assert.DoesNotContain(Alert, phone.Wait(Alarm));

                // An alert the app has not synced yet, opened from its system notification.
                var unsynced = Notification(9, "Fridge seals need checking", 1, null);
                // The server is stopped while its data file is rewritten with notification 9
                // added, then started again. The server then holds an alert the phone has never
                // synced.
                phone.StopServer();
                var data = JObject.Parse(File.ReadAllText(phone.ServerDataFile));
                ((JArray)data["Notifications"]).Add(JObject.Parse(unsynced));
                File.WriteAllText(phone.ServerDataFile, data.ToString());
                phone.StartServer();
                // Because notification 9 is an alert (type 1), its detail offers Dismiss rather
                // than Resolve.
                phone.RestartPhone("--notification \"" + unsynced.Replace("\"", "\\\"") + "\"");
                phone.Wait("[Button #notificationCompletionButton: " + Strings.Global_Dismiss + "]");
                phone.Do("tap " + Strings.Global_Dismiss);
                Assert.Equal(true, (bool?)OnServer(phone, 9, n => (bool?)n["IsDismissed"] == true)["IsDismissed"]);
            }
        }

        [Fact]
        public void J28_ResolvedAlarmKeepsItsReasonActionAndRemark()
        {
            using (var phone = PhoneSession.OnDashboard())
            {
                phone.Do("tap notificationIcon");
                phone.Wait(Alarm);
                phone.Do("tap " + Alarm);
                phone.Wait(Strings.Global_Resolve);
                phone.Do("tap " + Strings.Global_Resolve);
                // Resolve first asks for a reason, then for an action under that reason, and last
                // for a free-text remark.
                phone.Wait("Equipment fault");
                // A wrong reason first: only its actions are offered; back and pick the right one.
                phone.Do("tap Equipment fault");
                Assert.DoesNotContain("Closed the door", phone.Wait("Called the engineer"));
                phone.Do("back");
                phone.Wait(Strings.Header_Notification_Reason);
                phone.Do("tap Door left open");
                phone.Wait("Closed the door and checked again");
                phone.Do("tap Closed the door and checked again");
                phone.Wait("NotificationRemarkPage");
                phone.Do("type multiLineInput Door was ajar, back to 3°C");
                phone.Do("tap " + Strings.Global_Finish);
                phone.Wait("DashboardPage");

                // A resolved alarm is recorded on the server as dismissed, with the reason, action
                // and remark texts exactly as chosen and typed.
                var alarm = OnServer(phone, 1, n => (bool?)n["IsDismissed"] == true);
                Assert.Equal("Door left open", (string)alarm["ReasonText"]);
                Assert.Equal("Closed the door and checked again", (string)alarm["ActionText"]);
                Assert.Equal("Door was ajar, back to 3°C", (string)alarm["Remarks"]);
                phone.Do("tap notificationIcon");
                Assert.DoesNotContain(Alarm, phone.Wait(Alert));
            }
        }

        [Fact]
        public void J29_CabinetCardsAndTheirOpenOrAllAlarms()
        {
            using (var phone = PhoneSession.OnDashboard())
            {
                phone.Do("tap " + Strings.DashboardPage_Refrigeration);
                var cards = phone.Wait("Blast Freezer");
                // Only the Walk-in Chiller card, whose alarm is still open, shows the indicator
                // box. The Blast Freezer card, whose alarm was resolved, has none.
                Assert.Contains("3.4°C", Card(cards, "Walk-in Chiller"));
                Assert.Contains("(BoxView #boxViewIndicator)", Card(cards, "Walk-in Chiller"));
                Assert.Contains("-20.1°C", Card(cards, "Blast Freezer"));
                Assert.DoesNotContain("#boxViewIndicator", Card(cards, "Blast Freezer"));

                // The alarms list starts on open alarms only, so neither the resolved alarm nor
                // the alert is listed.
                phone.Do("tap " + Strings.Global_Alarms);
                var open = phone.Wait(Alarm);
                Assert.DoesNotContain(ResolvedAlarm, open);
                Assert.DoesNotContain(Alert, open);
                // "[ ]" is the unticked filter box; ticking it shows all alarms, including
                // resolved ones with their resolution text.
                phone.Do("tap [ ]");
                Assert.Contains("Stock being loaded", phone.Wait(ResolvedAlarm));
                phone.Do("push " + Notification(8, "Blast Freezer door open", 2, "Blast Freezer"));
                phone.Wait("Blast Freezer door open");
                // Unticking it ("[x]") goes back to open alarms, which hides the resolved alarm
                // again.
                phone.Do("tap [x]");
                Assert.Contains(Alarm, WaitGone(phone, ResolvedAlarm));

                // The Cabinets tab's bell icon opens the same notifications list.
                phone.Do("tap " + Strings.Global_Cabinets);
                phone.Wait("#bellIconLayout");
                phone.Do("tap bellIconLayout");
                phone.Wait("NotificationsListPage");
            }
        }

        [Fact]
        public void J30_CabinetHistoryForADayAWeekAndACustomRange()
        {
            // A phone five hours ahead of the server's UTC: every range still ends now.
            using (var phone = PhoneSession.OnDashboard(timeZone: "Etc/GMT-5"))
            {
                phone.Do("tap " + Strings.DashboardPage_Refrigeration);
                phone.Wait("Blast Freezer");
                phone.Do("tap Blast Freezer");
                // The counts work out to 12 points per day: the default day shows 12, a week 84 (7
                // × 12), and the custom range from three days ago to yesterday 24 (two days).
                phone.Wait("Air temperature: 12 points");
                phone.Do("tap " + Strings.CabinetDetailPage_1W);
                phone.Wait("Air temperature: 84 points");
                phone.Do("tap " + Strings.CabinetDetailPage_1D);
                phone.Wait("Air temperature: 12 points");

                phone.Do("tap " + Strings.CabinetDetailPage_Custom);
                phone.Wait("#fromDatePicker");
                // The to date is picked first. Moving the from date to today would put it after
                // the to date, so the count must stay at 24.
                phone.Do("pick toDatePicker " + DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"));
                phone.Do("pick fromDatePicker " + DateTime.Today.AddDays(-3).ToString("yyyy-MM-dd"));
                phone.Wait("Air temperature: 24 points");
                // A range that ends before it starts is not asked for.
                Assert.Contains("Air temperature: 24 points", phone.Do("pick fromDatePicker " + DateTime.Today.ToString("yyyy-MM-dd")));
                phone.Do("pick fromDatePicker " + DateTime.Today.AddDays(-2).ToString("yyyy-MM-dd"));
                phone.Wait("Air temperature: 12 points");
            }
        }

        // The search keeps the notifications whose text or cabinet holds the words; an alert has no cabinet.
        [Fact]
        public void NotificationSearchFindsByCabinetPastAlertsWithoutOne()
        {
            using (var phone = PhoneSession.OnDashboard())
            {
                phone.Do("tap notificationIcon");
                phone.Wait(Alert);
                // The search field is found by its localized placeholder text, and the typed word
                // matches the alarm's cabinet name.
                phone.Do("type " + Strings.Global_Search + " Chiller");
                Assert.Contains(Alarm, WaitGone(phone, Alert));
            }
        }
    }
}
