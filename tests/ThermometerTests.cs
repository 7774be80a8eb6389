/*
 * End-to-end tests of thermometer use: typed and probed temperatures in a temperature step, the
 * Bluetooth device list, and settings held on the device. The "probe" command sets the reading
 * that a given device reports, "bluetooth on/off" switches the phone's radio, and tapping a device
 * in a list connects or disconnects it. OpenBluetoothList and WaitGone are shared helpers;
 * WaitGone polls with "show" because a screen only changes once it is redrawn. J15 edits the
 * server's data file between stopping and starting the server, so the site setting is read afresh
 * when the app logs in.
 */
using System.IO;
using System.Threading;
using GartaTro.Locale;
using Xunit;

namespace GartaTro.Tests
{
    public class ThermometerTests
    {
        [Fact]
        public void J15_TypedAndProbedTemperaturesInFahrenheitDecideTheDeliveryCheck()
        {
            using (var phone = new PhoneSession())
            {
                // The site prefers Fahrenheit.
                phone.StopServer();
                // The server is stopped before its data file is rewritten and started again after,
                // so the Fahrenheit setting is what it serves at login.
                var data = phone.ServerDataFile;
                File.WriteAllText(data, File.ReadAllText(data).Replace("\"TemperatureType\": \"C\"", "\"TemperatureType\": \"F\""));
                phone.StartServer();
                phone.Wait("Store");
                phone.Do("tap Store");
                // Waiting for the Next button and then for "(disabled)" to disappear holds the
                // test until sync has finished and Next can be tapped.
                phone.Wait("[Button: " + Strings.Global_Next + "]");
                WaitGone(phone, "(disabled)");
                phone.Do("tap " + Strings.Global_Next);
                phone.Wait("DashboardPage");

                phone.Do("tap Delivery Check");
                phone.Wait("Anna Berg");
                phone.Do("tap Anna Berg");
                phone.Wait("PinUnlockPage");
                foreach (var digit in "1234")
                {
                    phone.Do("tap " + digit);
                }
                phone.Do("tap correctIcon");
                phone.Wait("Chilled");
                phone.Do("tap Chilled");
                phone.Wait("Fresh Farms Ltd");
                phone.Do("tap Fresh Farms Ltd");
                phone.Wait("Whole Milk");
                phone.Do("tap Whole Milk");
                // The temperature step shows the Fahrenheit sign because of the edited site
                // setting.
                Assert.Contains(Strings.Global_DegreeFarenheit, phone.Wait("TempraturePage"));

                // 1500 is no temperature: the entry keeps what it had.
                Assert.Contains("[Entry #entryView: ()]", phone.Do("type entryView 1500"));
                // 40 °F, about 4.4 °C, passes the delivery check and leads to the OK message.
                phone.Do("type entryView 40");
                phone.Do("tap " + Strings.Global_Next);
                phone.Wait("Temperature OK");

                // 30 °C read by the thermometer is 86 °F, too warm.
                phone.Do("back");
                phone.Wait("TempraturePage");
                // The reading is set before the device is tapped, so it arrives once the
                // connection is made.
                phone.Do("probe 18060202 30");
                phone.Do("tap Thermapen Blue");
                phone.Wait(Strings.ThermalDevice_Connected);
                phone.Wait("[Entry #entryView: 86]");
                phone.Do("tap " + Strings.Global_Next);
                phone.Wait("Choose a corrective action");
            }
        }

        [Fact]
        public void J32_BluetoothListScansConnectsAndShowsTheReading()
        {
            using (var phone = PhoneSession.OnDashboard())
            {
                // Bluetooth is switched off before the list opens, so the page has to show its off
                // message and no devices.
                OpenBluetoothList(phone, true);
                phone.Wait(Strings.Setting_Bluetooth_Off_Message);
                Assert.DoesNotContain("Thermapen Blue", phone.Screen);

                phone.Do("bluetooth on");
                // Once the radio is on, both devices must be found by the scan; the extra argument
                // gives this wait longer than usual.
                phone.Wait("Thermapen Blue", 15);
                Assert.Contains("BlueTherm One LE", phone.Screen);
                phone.Do("probe 18060101 21.5");
                phone.Do("tap BlueTherm One LE");
                Assert.Contains(Strings.Global_DegreeCelciusSign, phone.Wait("21.5"));

                // A second tap on the connected device disconnects it, and its reading and degree
                // sign must leave the screen.
                phone.Do("tap BlueTherm One LE");
                WaitGone(phone, "21.5");
                Assert.DoesNotContain(Strings.Global_DegreeCelciusSign, phone.Screen);
            }
        }

        [Fact]
        public void J33_ThermometerSettingsAreReadFromAndWrittenToTheDevice()
        {
            using (var phone = PhoneSession.OnDashboard())
            {
                OpenBluetoothList(phone, false);
                phone.Wait("BlueTherm One LE", 15);
                phone.Do("probe 18060101 20");
                phone.Do("tap BlueTherm One LE");
                phone.Wait(Strings.Global_DegreeCelciusSign);
                phone.Do("tap settingsIcon");
                var screen = phone.Wait("DeviceSettingsPage");
                // The settings page opens with the values read from the device: Celsius, a 1sec
                // interval and auto-off set to never.
                Assert.Contains("(x) #CUnit", screen);
                Assert.Contains("1sec", screen);
                Assert.Contains(Strings.Never_String, screen);

                phone.Do("tap FUnit");
                // Tapping the transmission row opens a picker, and back must close it without a
                // change, leaving 1sec.
                Assert.Contains("!! PICKER", phone.Do("tap " + Strings.Value_Transmission_String));
                Assert.Contains("1sec", phone.Do("back"));
                phone.Do("tap " + Strings.Value_Transmission_String);
                phone.Do("pick MeasureIntervalPicker 5sec");
                phone.Do("tap AutoOFFFrame");
                phone.Do("pick AutoIntervalPicker " + string.Format(Strings.Hour_String, 2));
                phone.Do("tap " + Strings.Global_Back);
                phone.Wait("BluetoothDeviceListPage");
                // The device now reports in Fahrenheit: its 20 °C reading shows as 20 × 9/5 + 32 =
                // 68.
                Assert.Contains(Strings.Global_DegreeFarenheit, phone.Wait("68"));

                // Reopening settings reads from the device again, so the three new values must
                // have been written to it.
                phone.Do("tap settingsIcon");
                screen = phone.Wait("DeviceSettingsPage");
                Assert.Contains("(x) #FUnit", screen);
                Assert.Contains("5sec", screen);
                Assert.Contains(string.Format(Strings.Hour_String, 2), screen);
            }
        }

        [Fact]
        public void ReadyThermometerShowsItsOwnReadingNotTheFirstListed()
        {
            using (var phone = PhoneSession.OnDashboard())
            {
                phone.Do("tap Cooling Log");
                phone.Wait("Anna Berg");
                phone.Do("tap Anna Berg");
                phone.Wait("PinUnlockPage");
                foreach (var digit in "1234")
                {
                    phone.Do("tap " + digit);
                }
                phone.Do("tap correctIcon");
                phone.Wait("Chicken Breast");
                phone.Do("tap Chicken Breast");
                phone.Wait("TempraturePage");
                // The first device is connected at 50 and then disconnected, and the entry is
                // overwritten with 10 by hand, so 50 can only come back as a stale reading.
                phone.Do("probe 18060101 50");
                phone.Do("tap BlueTherm One LE");
                phone.Wait("[Entry #entryView: 50]");
                phone.Do("tap BlueTherm One LE");
                phone.Wait(Strings.ThermalDevice_Disconnected);
                phone.Do("type entryView 10");

                // The first listed thermometer keeps its last reading (50); the one that gets ready measures 3.
                phone.Do("probe 18060202 3");
                phone.Do("tap Thermapen Blue");
                // Up to 60 redraws while the second device connects: 50 must never appear in the
                // entry, and afterwards the entry must hold 3.
                for (var i = 0; i < 60 && !phone.Screen.Contains("[Entry #entryView: 3]"); i++)
                {
                    Assert.DoesNotContain("[Entry #entryView: 50]", phone.Do("show"));
                }
                Assert.Contains("[Entry #entryView: 3]", phone.Screen);
            }
        }

        /// <summary>
        /// Goes to settings through the flyout and opens the Bluetooth list; with bluetoothOff
        /// true, the radio is switched off before the list opens.
        /// </summary>
        static void OpenBluetoothList(PhoneSession phone, bool bluetoothOff)
        {
            phone.Do("tap hamburgerWhiteIcon");
            phone.Wait(Strings.FlyoutMenu_Settings);
            phone.Do("tap " + Strings.FlyoutMenu_Settings);
            phone.Wait("SettingsPage");
            if (bluetoothOff)
            {
                phone.Do("bluetooth off");
            }
            phone.Do("tap " + Strings.SettingPage_Bluetooth);
            phone.Wait("BluetoothDeviceListPage");
        }

        /// <summary>
        /// Redraws up to 150 times with 200 ms pauses, so about 30 seconds, until the text is gone,
        /// and then asserts that it is gone.
        /// </summary>
        static void WaitGone(PhoneSession phone, string text)
        {
            for (var i = 0; i < 150 && phone.Screen.Contains(text); i++)
            {
                Thread.Sleep(200);
                phone.Do("show");
            }
            Assert.DoesNotContain(text, phone.Screen);
        }
    }
}
