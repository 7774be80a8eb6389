/*
 * Drives the app through a PhoneSession by tapping and typing, then checks the screen text, the
 * JSON file the test server writes, and the photo files under the session's data directory. Each
 * test opens its own session on the dashboard and disposes of it at the end. ServerData rereads
 * the server file until a predicate holds. ServerLog builds on it to find a module log posted by
 * the signed-in staff member, and Step picks one instruction's output from that log. The tests
 * poll because the server file can lag behind what the screen already shows.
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
    // Signatures, photos, the timer step, and finishing a log (online and offline).
    public class CaptureTests
    {
        [Fact]
        public void J17_SignatureIsDrawnClearedRedrawnAndSaved()
        {
            using (var phone = PhoneSession.OnDashboard())
            {
                phone.StartModule("Waste Disposal", "Take photos of the waste");
                phone.Do("tap " + Strings.Global_Next);
                // Finish starts disabled on the signature page. Wait returns the screen text once
                // the prompt shows, and the button line carries a "(disabled)" suffix until
                // something is drawn.
                Assert.Contains("[Button #nextBtn: " + Strings.Global_Finish + "] (disabled)", phone.Wait("Sign for the disposal"));
                phone.Do("tap signatureView");
                // One tap on the view counts as a drawing, so the button line now ends right after
                // its closing bracket; carriage returns are stripped so the "\n" match holds with
                // either line ending.
                Assert.Contains("[Button #nextBtn: " + Strings.Global_Finish + "]\n", phone.Screen.Replace("\r", ""));
                // Clearing the pad disables Finish again, and the two taps that follow redraw
                // before finishing.
                Assert.Contains("(disabled)", phone.Do("tap " + Strings.SignaturePage_Clear));
                phone.Do("tap signatureView");
                phone.Do("tap signatureView");
                phone.Do("tap " + Strings.Global_Finish);
                phone.Wait("DashboardPage");
                var image = (string)Step(ServerLog(phone, "Waste Disposal"), "Disposed By")["Image"];
                Assert.Equal("\u0089PNG", System.Text.Encoding.Latin1.GetString(Convert.FromBase64String(image), 0, 4));
            }
        }

        [Fact]
        public void J18_PhotosAreTakenPickedDeletedAndKeptWithTheLog()
        {
            using (var phone = PhoneSession.OnDashboard())
            {
                phone.StartModule("Waste Disposal", "Take photos of the waste");
                // Camera, gallery, camera gives three photos, which the wait for "- item 3"
                // confirms before the next attempt.
                phone.Do("tap " + Strings.PhotoInstruction_TakePhoto);
                phone.Do("tap " + Strings.PhotoInstruction_ChooseGallery);
                phone.Do("tap " + Strings.PhotoInstruction_TakePhoto);
                phone.Wait("- item 3");
                // A fourth photo is refused with the out-of-bounds alert, so the list stays at
                // three.
                phone.Do("tap " + Strings.PhotoInstruction_TakePhoto);
                Assert.Contains(Strings.PhotoInstruction_ImageCountOutOfBounds, phone.Wait("ALERT"));
                phone.Do("tap " + Strings.Global_Ok);
                // Deleting asks for confirmation; after OK the third row is gone and two photos
                // are left.
                phone.Do("tap " + Strings.Global_Delete);
                phone.Wait("ALERT");
                phone.Do("tap " + Strings.Global_Ok);
                Assert.DoesNotContain("- item 3", phone.Screen);
                phone.Do("tap " + Strings.Global_Next);
                phone.Wait("Sign for the disposal");
                phone.Do("tap signatureView");
                phone.Do("tap " + Strings.Global_Finish);
                phone.Wait("DashboardPage");
                // The log must name exactly the two photos that were kept.
                var names = Step(ServerLog(phone, "Waste Disposal"), "Waste Photo")["PhotoNames"].Select(n => (string)n).ToList();
                Assert.Equal(2, names.Count);
                foreach (var name in names)
                {
                    var photo = Path.Combine(phone.DataDirectory, "server", "photos", name);
                    // Photos reach the server folder separately from the log, so each file is
                    // polled for before its first two bytes are checked against the JPEG
                    // start-of-image marker FF D8.
                    PhoneSession.Until(() => File.Exists(photo));
                    Assert.Equal(new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes(photo).Take(2));
                }
            }
        }

        [Fact]
        public void J19_TimerRemindsTheServerNotifiesWhenDueAndIsSavedInProgressWhenLeft()
        {
            using (var phone = PhoneSession.OnDashboard())
            {
                phone.StartModule("Cooling Log", "Select the product to cool");
                phone.Do("tap Chicken Breast");
                phone.Wait("Probe the product before cooling");
                // 72 is the starting probe reading, checked later as the string "72" in the saved
                // step.
                phone.Do("type entryView 72");
                phone.Do("tap " + Strings.Global_Next);
                phone.Wait(Strings.TimerPage_StartTimer);
                phone.Do("tap " + Strings.TimerPage_StartTimer);
                // "00:5" matches a countdown such as 00:59 once the timer runs, and Next stays
                // disabled meanwhile.
                Assert.Contains("[Button #nextBtn: " + Strings.Global_Next + "] (disabled)", phone.Wait("00:5"));
                // Tapping the disabled Next leaves the timer page in place, as the next assertion
                // shows.
                phone.Do("tap " + Strings.Global_Next);
                Assert.Contains("Start the cooling timer", phone.Screen);
                // Starting the timer posts a reminder to the server; the first reminder must name
                // the cooling timer task.
                var data = ServerData(phone, d => d["Reminders"].Any());
                Assert.Equal("Cooling Timer", (string)data["Reminders"][0]["Reminder"]["TaskName"]);
                // Going back saves the log so far. The test expects status 2 here and status 1
                // once the walk is finished.
                phone.Do("tap " + Strings.Global_Back);
                phone.Wait("Probe the product before cooling");
                var log = ServerLog(phone, "Cooling Log");
                Assert.Equal(2, (int)log["Status"]);
                Assert.Equal("72", (string)Step(log, "Start Temperature")["Value"]);
                phone.Do("tap " + Strings.Global_Next);
                // Allows up to 90 seconds for the timer to run out and raise its notification.
                phone.Wait("* notification: Alert: Timer has finished: Cooling Log", 90);

                // Finished in the same walk: the log left in progress is updated, not posted again.
                PhoneSession.Until(() => !phone.Do("show").Contains("(disabled)"), 30);
                phone.Do("tap " + Strings.Global_Next);
                phone.Wait("Probe the product after cooling");
                phone.Do("type entryView 4");
                phone.Do("tap " + Strings.Global_Next);
                phone.Wait("When did cooling finish?");
                phone.Do("tap " + Strings.Global_Next);
                phone.Wait("Cooling done");
                phone.Do("tap " + Strings.Global_Finish);
                phone.Wait("DashboardPage");
                // Matches cooling logs by the signed-in staff member, leaving out seeded logs
                // created by others.
                Func<JToken, bool> anna = l => (string)l["ModuleName"] == "Cooling Log" && (string)l["CreatedBy"] == "Anna Berg";
                // Waits for a finished (status 1) log; Single then requires exactly one matching
                // log, so the in-progress log was updated and no second one was posted.
                var logs = ServerData(phone, d => d["ModuleLogs"].Any(l => anna(l) && (int)l["Status"] == 1))["ModuleLogs"].Where(anna);
                Assert.Equal(1, (int)logs.Single()["Status"]);
            }
        }

        [Fact]
        public void J23_FinishOfflineSendsTheLogItsTraceAndPhotoWhenBackOnline()
        {
            using (var phone = PhoneSession.OnDashboard())
            {
                phone.StartModule("Batch Traceability", "Select the batch status");
                phone.Do("tap Opening");
                phone.Wait("Select a new product");
                phone.Do("tap Salmon Fillet");
                phone.Wait("Enter the batch number");
                phone.Do("tap " + Strings.Global_Next);
                phone.Wait("Enter the original use-by date");
                phone.Do("tap " + Strings.Global_Next);
                phone.Wait("Take a photo of the label");
                phone.Do("tap " + Strings.PhotoInstruction_TakePhoto);
                phone.Wait("- item 1");
                phone.Do("tap " + Strings.Global_Next);
                phone.Wait("Label the batch");
                // With the network off, Finish still returns to the dashboard, which leaves the
                // log waiting on the phone.
                phone.Do("network off");
                phone.Do("tap " + Strings.Global_Finish);
                phone.Wait("DashboardPage");
                // Takes the first readable snapshot of the server file; it must hold neither the
                // log nor the batch.
                var offline = ServerData(phone, d => true);
                Assert.DoesNotContain(offline["ModuleLogs"], l => (string)l["ModuleName"] == "Batch Traceability" && (string)l["CreatedBy"] == "Anna Berg");
                Assert.DoesNotContain(offline["Traceability"], t => (string)t["ProductName"] == "Salmon Fillet");
                phone.Do("network on");
                // Once the network is back, the waiting log is sent; up to 60 seconds are allowed.
                var log = ServerLog(phone, "Batch Traceability", 60);
                Assert.Equal(1, (int)log["Status"]);
                Assert.Equal("Opening", (string)Step(log, "Batch Status")["StatusName"]);
                Assert.Equal("Salmon Fillet", (string)Step(log, "Batch Product")["ProductName"]);
                var photo = (string)Step(log, "Label Photo")["PhotoNames"].Single();
                // The trace record arrives apart from the log, so it is waited for on its own. Its
                // single photo must have the same name as the photo in the log's label step.
                var trace = ServerData(phone, d => d["Traceability"].Any(t => (string)t["ProductName"] == "Salmon Fillet"))["Traceability"].Single(t => (string)t["ProductName"] == "Salmon Fillet");
                Assert.Equal(photo, (string)trace["PhotoList"].Single());
                // The photo file itself is uploaded separately and is polled for.
                PhoneSession.Until(() => File.Exists(Path.Combine(phone.DataDirectory, "server", "photos", photo)));
            }
        }

        // The server's data file, once it holds what is awaited.
        static JObject ServerData(PhoneSession phone, Func<JObject, bool> until, int seconds = 30)
        {
            // Holds the last parsed snapshot; a read or parse failure leaves the previous one in
            // place.
            JObject data = null;
            PhoneSession.Until(() =>
            {
                try
                {
                    // The server may be writing the file while it is read, so an IO error or
                    // half-written JSON counts as "not yet" and not as a failure.
                    data = JObject.Parse(File.ReadAllText(phone.ServerDataFile));
                    return until(data);
                }
                catch (Exception e) when (e is IOException || e is Newtonsoft.Json.JsonReaderException)
                {
                    return false;
                }
            }, seconds);
            // Returns the snapshot from the last successful read.
            return data;
        }

        // The module's log that the app posted (the seed's logs are not Anna's).
        static JObject ServerLog(PhoneSession phone, string module, int seconds = 30)
        {
            // The same lookup serves as the wait condition and as the extractor, so the result is
            // the first matching log in file order. While no such log exists, the wait continues.
            Func<JObject, JObject> find = d => d["ModuleLogs"].OfType<JObject>().FirstOrDefault(l => (string)l["ModuleName"] == module && (string)l["CreatedBy"] == "Anna Berg");
            return find(ServerData(phone, d => find(d) != null, seconds));
        }

        static JObject Step(JObject log, string instructionName)
        {
            // First throws when the log has no output for that instruction, which fails the test.
            return log["InstructionsOutput"].OfType<JObject>().First(o => (string)o["InstructionName"] == instructionName);
        }
    }
}
