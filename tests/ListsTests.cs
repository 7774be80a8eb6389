/*
 * Walks the goods return, cleaning, delivery and batch traceability modules through a
 * PhoneSession, then inspects the JSON file the test server writes. WaitForServer polls that file
 * for the first record in a named table that passes a check. WaitForLog narrows this to one
 * module's logs created after a given moment, and Output picks one instruction's result out of a
 * log. Tests that read logs record their UTC start time before opening the session, so older
 * seeded logs are skipped.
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
    // J12 delivery type / supplier / product lists, J16 custom lists, J22 traceability.
    public class ListsTests
    {
        // Waits until the server's data file holds a record that passes the check.
        static JObject WaitForServer(PhoneSession phone, string table, Func<JObject, bool> check)
        {
            var file = phone.ServerDataFile;
            // 300 rounds of 200 ms give about 60 seconds before giving up.
            for (var i = 0; i < 300; i++)
            {
                try
                {
                    // Records are tested in file order, and the first one that passes is returned.
                    var found = JObject.Parse(File.ReadAllText(file))[table].Cast<JObject>().FirstOrDefault(check);
                    if (found != null)
                    {
                        return found;
                    }
                }
                catch (IOException)
                {
                }
                catch (Newtonsoft.Json.JsonException)
                {
                }
                // A file the server is still writing can fail to open or to parse; either way the
                // loop sleeps and tries again.
                Thread.Sleep(200);
            }
            // After the last round the wait fails with an exception naming the table.
            throw new TimeoutException("the server has no such " + table);
        }

        // The module's log that the phone sent after the given time (the seed holds older ones).
        static JObject WaitForLog(PhoneSession phone, string module, DateTime after)
        {
            // Logs created at or before the given moment are ignored, so with a test's start time
            // only logs sent during that test count.
            return WaitForServer(phone, "ModuleLogs", x => (string)x["ModuleName"] == module && (DateTime)x["CreatedOn"] > after);
        }

        static JObject Output(JObject log, string instruction)
        {
            // First throws if the log lacks that instruction, which fails the test.
            return log["InstructionsOutput"].Cast<JObject>().First(x => (string)x["InstructionName"] == instruction);
        }

        [Fact]
        public void DeliveryTypeLimitsAndFilteredSuppliersAndProductsReachTheLog()
        {
            // Taken before the session starts, so every log this test sends is newer.
            var started = DateTime.UtcNow;
            using (var phone = PhoneSession.OnDashboard())
            {
                phone.StartModule("Goods Return");
                phone.Wait("Frozen");
                phone.Do("tap Frozen");
                phone.Wait("Select the returned product");
                // Search filters the product list: "zz" hides the salmon row and "sal" shows it.
                // Do returns the screen after typing.
                Assert.DoesNotContain("Salmon Fillet", phone.Do("type Search zz"));
                Assert.Contains("Salmon Fillet", phone.Do("type Search sal"));
                phone.Do("tap Salmon Fillet");
                var screen = phone.Wait("Select the supplier to return to");
                // Only suppliers of the chosen product are offered.
                Assert.Contains("Nordic Fish Co", screen);
                Assert.DoesNotContain("Fresh Farms Ltd", screen);
                phone.Do("tap Nordic Fish Co");
                screen = phone.Wait("Select the replacement product");
                // The replacement list is limited to products of that supplier.
                Assert.Contains("Salmon Fillet", screen);
                Assert.DoesNotContain("Chicken Breast", screen);
                phone.Do("tap Salmon Fillet");
                phone.Do("tap " + Strings.Global_Finish);
                phone.Wait("DashboardPage");
                var log = WaitForLog(phone, "Goods Return", started);
                // The Frozen type's limits, −25 to −18, are stored in the log's return type step.
                Assert.Equal(-25.0, (double)Output(log, "Return Type")["MinimumTemperature"]);
                Assert.Equal(-18.0, (double)Output(log, "Return Type")["MaximumTemperature"]);
                Assert.Equal(2, (int)Output(log, "Return Supplier")["SupplierID"]);
                Assert.Equal(2, (int)Output(log, "Replacement Product")["ProductId"]);
            }
        }

        [Fact]
        public void YesNoNormalAndCorrectiveActionListsAreSaved()
        {
            var started = DateTime.UtcNow;
            using (var phone = PhoneSession.OnDashboard())
            {
                phone.StartModule("Cleaning Checklist");
                phone.Wait("Answer each cleaning check");
                // Next stays disabled after the first two taps on the tick icon, and only the tap
                // on the cross icon enables it.
                phone.Do("tap correctDisableIcon");
                Assert.Contains("[Button #nextBtn: " + Strings.Global_Next + "] (disabled)", phone.Do("tap correctDisableIcon"));
                phone.Do("tap correctDisableIcon");
                Assert.DoesNotContain("(disabled)", phone.Do("tap incorrectDisableIcon"));
                phone.Do("tap " + Strings.Global_Next);
                phone.Wait("How many bins were emptied?");
                // 2 is entered as the number of bins.
                phone.Do("type multiLineInput 2");
                phone.Do("tap " + Strings.Global_Next);
                phone.Wait("Which area was cleaned?");
                phone.Do("tap Prep room");
                phone.Wait("Take a photo of the cleaned area");
                phone.Do("tap " + Strings.Global_Next);
                phone.Wait("Sign off the cleaning");
                phone.Do("tap signatureView");
                phone.Do("tap " + Strings.Global_Finish);
                phone.Wait("DashboardPage");

                phone.StartModule("Delivery Check");
                phone.Wait("Chilled");
                phone.Do("tap Chilled");
                phone.Wait("Select the supplier");
                phone.Do("tap Fresh Farms Ltd");
                phone.Wait("Select the product");
                phone.Do("tap Whole Milk");
                phone.Wait("Probe the product temperature");
                phone.Do("type entryView 7");
                phone.Do("tap " + Strings.Global_Next);
                // After the 7 reading a corrective action is required; Next stays disabled on that
                // page until one is chosen.
                Assert.Contains("(disabled)", phone.Wait("Choose a corrective action"));
                phone.Do("tap Rejected delivery");
                phone.Do("type multiLineInput Sent back to the driver");
                phone.Do("tap " + Strings.Global_Next);
                phone.Wait("Enter the use-by date");
                phone.Do("tap " + Strings.Global_Next);
                phone.Wait("Sign to accept the delivery");
                phone.Do("tap signatureView");
                phone.Do("tap " + Strings.Global_Finish);
                phone.Wait("DashboardPage");

                var cleaning = WaitForLog(phone, "Cleaning Checklist", started);
                var checks = Output(cleaning, "Cleaning Checks");
                // One "no" answer makes the checklist invalid: the flag is false, Floors mopped is
                // the only false item and two items are true.
                Assert.False((bool)checks["ValidityFlag"]);
                Assert.Equal("Floors mopped", (string)checks["List"].Single(x => (bool?)x["Value"] == false)["Title"]);
                // The bool? cast keeps items with no value out of both counts.
                Assert.Equal(2, checks["List"].Count(x => (bool?)x["Value"] == true));
                Assert.Equal("Prep room", (string)Output(cleaning, "Area Cleaned")["Title"]);
                var delivery = WaitForLog(phone, "Delivery Check", started);
                Assert.Equal("Rejected delivery", (string)Output(delivery, "Corrective Action")["Title"]);
                Assert.Equal("Sent back to the driver", (string)Output(delivery, "Corrective Action")["Description"]);
            }
        }

        [Fact]
        public void NewAndExistingBatchesReachTheServer()
        {
            using (var phone = PhoneSession.OnDashboard())
            {
                phone.StartModule("Batch Traceability");
                phone.Wait("Select the batch status");
                phone.Do("tap Opening");
                var screen = phone.Wait("Select a new product");
                // A new batch under Opening offers no button for existing batches.
                Assert.DoesNotContain("[Button: " + Strings.TraceabilityPage_Existing + "]", screen);
                phone.Do("tap Chicken Breast");
                phone.Wait("Enter the batch number");
                phone.Do("type multiLineInput CHK-77");
                phone.Do("tap " + Strings.Global_Next);
                phone.Wait("Enter the original use-by date");
                phone.Do("tap " + Strings.Global_Next);
                phone.Wait("Take a photo of the label");
                phone.Do("tap takePhotoButton");
                phone.Do("tap " + Strings.Global_Next);
                phone.Wait("Label the batch");
                phone.Do("tap " + Strings.Global_Finish);
                phone.Wait("DashboardPage");
                // The new batch is stored with status ID 1, its product and the one label photo.
                var created = WaitForServer(phone, "Traceability", x => (string)x["BatchNumber"] == "CHK-77");
                Assert.Equal(1, (int)created["TraceabilityStatusID"]);
                Assert.Equal("Chicken Breast", (string)created["ProductName"]);
                Assert.Single(created["PhotoList"]);

                phone.StartModule("Batch Traceability");
                phone.Wait("Select the batch status");
                phone.Do("tap Opening");
                // The seeded batch is not offered among new products under Opening.
                Assert.DoesNotContain("MLK-2231", phone.Wait("Select a new product"));
                phone.Do("back");
                phone.Wait("Select the batch status");
                phone.Do("tap Freezing");
                phone.Wait("Select a new product");
                phone.Do("tap " + Strings.TraceabilityPage_Existing);
                // The batch opened above is listed without a new sync, beside the server's.
                Assert.Contains("Whole Milk", phone.Wait("CHK-77"));
                phone.Do("tap Chicken Breast");
                phone.Wait("Label the batch");
                phone.Do("tap " + Strings.Global_Finish);
                phone.Wait("DashboardPage");
                var frozen = WaitForServer(phone, "Traceability", x => (string)x["BatchNumber"] == "CHK-77" && (int)x["TraceabilityStatusID"] == 2);
                // Finishing the existing batch moves it to status 2 on the same record, so the ID
                // is unchanged.
                Assert.Equal((int)created["TraceabilityID"], (int)frozen["TraceabilityID"]);
                // The file is read once more to check that only one CHK-77 record exists.
                Assert.Single(JObject.Parse(File.ReadAllText(phone.ServerDataFile))["Traceability"], x => (string)x["BatchNumber"] == "CHK-77");
            }
        }
    }
}
