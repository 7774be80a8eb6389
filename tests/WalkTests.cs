/*
 * End-to-end tests that walk module steps and then check the log the app posted to the server.
 * Each test starts a module for the staff member, answers the steps with taps, typed values and
 * picker choices, and finishes back on the dashboard. PostedLog polls the server's data file until
 * the finished log arrives; Step finds an instruction anywhere in that log by name, and LoggedDate
 * parses a date instruction's value. NextUntil advances through a run of steps, and the steps it
 * waits for show the branch the walk took.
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
    // Walking a module's instruction tree and its entry, date/time, information and help steps.
    public class WalkTests
    {
        [Fact]
        public void J11_IfTakesTrueOrFalseBranchBackReturnsAndLoopRepeats()
        {
            using (var phone = PhoneSession.OnDashboard())
            {
                phone.StartModule("Delivery Check", "Select the delivery type");
                phone.Do("tap Chilled");
                phone.Wait("Select the supplier");
                phone.Do("tap Fresh Farms Ltd");
                phone.Wait("Select the product");
                phone.Do("tap Chicken Breast");
                phone.Wait("Probe the product");
                // 8 degrees is too warm for this delivery type, so the check branches to the
                // corrective action list.
                phone.Do("type entryView 8");
                phone.Do("tap " + Strings.Global_Next);
                Assert.Contains("=== CorrectiveActionListPage", phone.Wait("too warm"));
                // Back from the corrective action list returns to the probe step for a new value.
                phone.Do("tap " + Strings.Global_Back);
                phone.Wait("Probe the product");
                // 3 degrees is within limits, so the other branch shows the information page.
                phone.Do("type entryView 3");
                phone.Do("tap " + Strings.Global_Next);
                Assert.Contains("=== InformationPage", phone.Wait("The delivery temperature is within limits."));
            }
            using (var phone = PhoneSession.OnDashboard())
            {
                phone.StartModule("Hot Holding", "Select the dish");
                phone.Do("tap Beef stew");
                phone.Wait("Probe the dish");
                phone.Do("type entryView 70");
                // Add More sends the loop back to the dish selection for another pass, while Next
                // leaves it.
                phone.Do("tap " + Strings.Global_AddMore);
                phone.Wait("Select the dish");
                phone.Do("tap Tomato soup");
                phone.Wait("Probe the dish");
                phone.Do("type entryView 66");
                phone.Do("tap " + Strings.Global_Next);
                phone.Wait("When was the check done?");
                phone.Do("tap " + Strings.Global_Next);
                phone.Wait("Sign off the check");
                phone.Do("tap signatureView");
                phone.Do("tap " + Strings.Global_Finish);
                phone.Wait("DashboardPage");
                // Each item of LoopedInstructions is one pass of the loop: [0] is the picked dish
                // and [1] the typed temperature, in the order they were entered.
                var loop = Step(PostedLog(phone, "Hot Holding"), "Dishes")["LoopedInstructions"];
                Assert.Equal(new[] { "Beef stew", "Tomato soup" }, loop.Select(i => (string)i[0]["Title"]));
                Assert.Equal(new[] { "70", "66" }, loop.Select(i => (string)i[1]["Value"]));
            }
        }

        [Fact]
        public void J13_TextNumberAndMultiLineEntriesAreLogged()
        {
            using (var phone = PhoneSession.OnDashboard())
            {
                phone.StartModule("Closing Check", "Who is closing the kitchen?");
                phone.Do("type multiLineInput Anna Berg");
                phone.Do("tap " + Strings.Global_Next);
                phone.Wait("How many fridges were checked?");
                // A number step refuses "two" and the editor stays empty.
                Assert.Contains("[Editor #multiLineInput: ()]", phone.Do("type multiLineInput two"));
                phone.Do("type multiLineInput 0");
                // With 0 fridges an extra step asking why follows Lock up; J14 and J20, with 2 and
                // 3 fridges, do not get it.
                NextUntil(phone, "When did the kitchen close?", "When are the bins collected?", "When does the kitchen open next?", "Lock up", "Why were no fridges checked?");
                phone.Do("type multiLineInput Power cut at nine");
                phone.Do("tap " + Strings.Global_Finish);
                phone.Wait("DashboardPage");
                var log = PostedLog(phone, "Closing Check");
                Assert.Equal("Anna Berg", (string)Step(log, "Closed By")["Value"]);
                Assert.Equal("0", (string)Step(log, "Fridges Checked")["Value"]);
                Assert.Equal("Power cut at nine", (string)Step(log, "No Fridges Reason")["Value"]);
            }
        }

        [Fact]
        public void J14_PickedDateTimeAndBothAreLogged()
        {
            using (var phone = PhoneSession.OnDashboard())
            {
                phone.StartModule("Closing Check", "Who is closing the kitchen?");
                phone.Do("type multiLineInput Anna Berg");
                phone.Do("tap " + Strings.Global_Next);
                phone.Wait("How many fridges were checked?");
                phone.Do("type multiLineInput 2");
                NextUntil(phone, "When did the kitchen close?");
                // A time-only step shows no date picker.
                Assert.DoesNotContain("DatePicker", phone.Do("pick timePicker 20:00"));
                phone.Do("pick timePicker 21:30");
                NextUntil(phone, "When are the bins collected?");
                // A date-only step shows no time picker.
                Assert.DoesNotContain("TimePicker", phone.Do("pick datePicker 2026-12-14"));
                NextUntil(phone, "When does the kitchen open next?");
                phone.Do("pick datePicker 2026-12-15");
                phone.Do("pick timePicker 06:15");
                NextUntil(phone, "Lock up", Strings.GenericFinishPage_ModuleEndMessage);
                phone.Do("tap " + Strings.Global_Finish);
                phone.Wait("DashboardPage");
                var log = PostedLog(phone, "Closing Check");
                // Only the time of day is compared, since the step picks a time and not a date;
                // the day-or-month question in LoggedDate cannot change it.
                Assert.Equal(new TimeSpan(21, 30, 0), LoggedDate(log, "Closing Time").TimeOfDay);
                Assert.Equal(new DateTime(2026, 12, 14), LoggedDate(log, "Bins Collection"));
                Assert.Equal(new DateTime(2026, 12, 15, 6, 15, 0), LoggedDate(log, "Next Opening"));
            }
        }

        [Fact]
        public void J20_InformationStepThenEndPageFinishes()
        {
            using (var phone = PhoneSession.OnDashboard())
            {
                phone.StartModule("Closing Check", "Who is closing the kitchen?");
                phone.Do("type multiLineInput Anna Berg");
                phone.Do("tap " + Strings.Global_Next);
                phone.Wait("How many fridges were checked?");
                phone.Do("type multiLineInput 3");
                NextUntil(phone, "When did the kitchen close?", "When are the bins collected?", "When does the kitchen open next?");
                // After the three date/time steps, Next reaches the information step, whose button
                // still reads Next.
                phone.Do("tap " + Strings.Global_Next);
                var screen = phone.Wait("Switch off the lights and lock the back door.");
                Assert.Contains("=== InformationPage", screen);
                Assert.Contains("[Button #nextBtn: " + Strings.Global_Next + "]", screen);
                phone.Do("tap " + Strings.Global_Next);
                screen = phone.Wait(Strings.GenericFinishPage_ModuleEndMessage);
                // On the end page the same nextBtn reads Finish.
                Assert.Contains("[Button #nextBtn: " + Strings.Global_Finish + "]", screen);
                // Back from the end page returns to the information step, and the module can still
                // finish from there.
                phone.Do("tap " + Strings.Global_Back);
                phone.Wait("Switch off the lights");
                NextUntil(phone, Strings.GenericFinishPage_ModuleEndMessage);
                phone.Do("tap " + Strings.Global_Finish);
                phone.Wait("DashboardPage");
                Assert.Equal("Information", (string)Step(PostedLog(phone, "Closing Check"), "Lock Up")["InstructionType"]);
            }
        }

        [Fact]
        public void J21_HelpIconOpensTheStepsHelpText()
        {
            using (var phone = PhoneSession.OnDashboard())
            {
                phone.StartModule("Delivery Check", "Select the delivery type");
                // Only steps with help text show the help icon; the next step, which has none,
                // must not.
                phone.Do("tap helpIcon");
                var screen = phone.Wait("Chilled goods must arrive at 0-5°C, frozen goods at -18°C or below.");
                Assert.Contains("=== HelpPage", screen);
                Assert.Contains(Strings.HelpPage_Title, screen);
                phone.Do("tap " + Strings.Global_Back);
                Assert.Contains("=== SearchListPage", phone.Wait("Select the delivery type"));
                phone.Do("tap Chilled");
                Assert.DoesNotContain("helpIcon", phone.Wait("Select the supplier"));
            }
        }

        // Taps Next and waits for each following step in turn.
        static void NextUntil(PhoneSession phone, params string[] steps)
        {
            foreach (var step in steps)
            {
                phone.Do("tap " + Strings.Global_Next);
                phone.Wait(step);
            }
        }

        // The log of the module that the app posted to the server (the seed's logs are not Anna's).
        static JObject PostedLog(PhoneSession phone, string module)
        {
            var file = phone.ServerDataFile;
            // Rereads the server's data file up to 300 times with 100 ms pauses, so about 30
            // seconds, and then gives up with a TimeoutException.
            for (var i = 0; i < 300; i++)
            {
                try
                {
                    // The first log that has both this module name and this creator is returned.
                    var log = JObject.Parse(File.ReadAllText(file))["ModuleLogs"].OfType<JObject>()
                        .FirstOrDefault(l => (string)l["ModuleName"] == module && (string)l["CreatedBy"] == "Anna Berg");
                    if (log != null)
                    {
                        return log;
                    }
                }
                catch (Exception e) when (e is IOException || e is Newtonsoft.Json.JsonReaderException)
                {
                }
                // A read error or unparsable JSON, as can happen while the server is writing the
                // file, counts as not yet posted and is tried again.
                Thread.Sleep(100);
            }
            throw new TimeoutException("no " + module + " log reached the server");
        }

        // The app writes the date in its own culture: days past 12 keep day and month apart.
        static DateTime LoggedDate(JObject log, string instructionName)
        {
            // Both day-first and month-first orders are accepted; with day 14 or 15, as in J14,
            // only one of the two can parse, so the result is certain.
            var formats = new[] { "dd/MM/yyyy HH:mm:ss", "MM/dd/yyyy HH:mm:ss" };
            return DateTime.ParseExact((string)Step(log, instructionName)["Value"], formats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);
        }

        static JObject Step(JObject log, string instructionName)
        {
            // Searches the whole log at any depth, including looped instructions, and returns the
            // first object with that instruction name; First throws if none has it.
            return log.Descendants().OfType<JObject>().First(o => (string)o["InstructionName"] == instructionName);
        }
    }
}
