/*
 * Runs the app's device process and the server process as child dotnet processes and talks to the
 * phone through its standard input and output. Every command written to the phone is answered by
 * one screen of text that ends with a "----" line. Each session keeps the phone's and the server's
 * data in its own temporary folder, which Dispose deletes. Tests in the assembly run one at a
 * time, and every session checks for the server on the same fixed local port.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GartaTro.Tests
{
    // Starts the server stand-in and the phone (stubs/Device) as the README does, and types commands at the phone.
    public sealed class PhoneSession : IDisposable
    {
        /// <summary>
        /// Worked out once, from the folder holding GartaTro.sln; the built dlls are found relative
        /// to it.
        /// </summary>
        static readonly string Root = FindRoot();
        Process phone;
        Process server;
        readonly string timeZone;
        /// <summary>
        /// A fresh Guid gives every session its own folder, so sessions never share phone or server
        /// data.
        /// </summary>
        public readonly string DataDirectory = Path.Combine(Path.GetTempPath(), "gartatro-test-" + Guid.NewGuid().ToString("N"));

        // timeZone: the phone's time zone (TZ), e.g. "Etc/GMT-5"; the server's stays UTC.
        public PhoneSession(bool withServer = true, string account = "store", string tokenLifetime = "90", string timeZone = null)
        {
            this.timeZone = timeZone;
            // With withServer false only the phone is started, and StartServer can be called
            // later.
            if (withServer)
            {
                StartServer(account, tokenLifetime);
            }
            StartPhone();
        }

        // options: more of the device's start options, e.g. "--notification JSON" (a tapped push notification).
        public void StartPhone(string options = "")
        {
            // The first screen, printed at start-up, is read at once. Otherwise the next Do would
            // get that screen instead of its own answer.
            phone = Start("stubs/Device/bin/Debug/net10.0/Device.dll", "--data " + Path.Combine(DataDirectory, "phone") + " " + options, timeZone);
            Screen = ReadScreen();
        }

        // The user closes the app and opens it again.
        public void RestartPhone(string options = "")
        {
            // The old process must exit before the new one starts on the same data folder.
            phone.StandardInput.WriteLine("quit");
            phone.WaitForExit();
            StartPhone(options);
        }

        public string Screen { get; private set; }

        // The server stand-in's data file: what the app has sent it.
        public string ServerDataFile
        {
            get { return Path.Combine(DataDirectory, "server", "data.json"); }
        }

        // Signed in as the store, synced, and on the dashboard.
        public static PhoneSession OnDashboard(string tokenLifetime = "90", string timeZone = null)
        {
            // Waits for the account button, taps it, then taps Next only once it is enabled. It
            // returns only after the dashboard is on screen.
            var phone = new PhoneSession(tokenLifetime: tokenLifetime, timeZone: timeZone);
            phone.Wait("Store");
            phone.Do("tap Store");
            phone.TapWhenEnabled("Next");
            phone.Wait("DashboardPage");
            return phone;
        }

        // Opens the module as Anna (PIN 1234) and waits for its first step.
        public void StartModule(string module, string firstStep = null)
        {
            Do("tap " + module);
            Wait("Anna Berg");
            Do("tap Anna Berg");
            Wait("PinUnlockPage");
            // Each digit is tapped as a separate command, then correctIcon, the keypad's OK key.
            foreach (var key in "1234")
            {
                Do("tap " + key);
            }
            Do("tap correctIcon");
            if (firstStep != null)
            {
                Wait(firstStep, 60);
            }
        }

        /// <summary>
        /// Calls done first and then every 200 ms. It fails the assertion at the first check made
        /// after the deadline while done is still false.
        /// </summary>
        public static void Until(Func<bool> done, int seconds = 60)
        {
            var deadline = DateTime.UtcNow.AddSeconds(seconds);
            while (!done())
            {
                Assert.True(DateTime.UtcNow < deadline, "not reached in " + seconds + " s");
                Thread.Sleep(200);
            }
        }

        // Waits until the button is there and enabled, then taps it.
        public void TapWhenEnabled(string button)
        {
            Wait("[Button: " + button + "]");
            // Polls up to 300 times at 200 ms (about 60 s) while the button is marked disabled,
            // then taps it even if it is still disabled.
            for (var i = 0; i < 300 && Screen.Contains("[Button: " + button + "] (disabled)"); i++)
            {
                Thread.Sleep(200);
                Do("show");
            }
            Do("tap " + button);
        }

        public void StartServer(string account = "store", string tokenLifetime = "90")
        {
            server = Start("stubs/Server/bin/Debug/net10.0/Server.dll", "--data " + Path.Combine(DataDirectory, "server") + " --account " + account + " --token-lifetime " + tokenLifetime);
            // Reading the server's output in the background keeps the redirected pipe drained, so
            // the server never blocks on a full pipe.
            server.BeginOutputReadLine();
            using (var client = new HttpClient())
            {
                // Polls the discovery document up to 100 times at 100 ms. A refused connection
                // surfaces as an AggregateException from .Result and just means the server is not
                // listening yet.
                for (var i = 0; i < 100; i++)
                {
                    try
                    {
                        if (client.GetAsync("http://127.0.0.1:5081/.well-known/openid-configuration").Result.IsSuccessStatusCode)
                        {
                            return;
                        }
                    }
                    catch (AggregateException)
                    {
                    }
                    Thread.Sleep(100);
                }
            }
            throw new TimeoutException("the server did not start");
        }

        public void StopServer()
        {
            if (server != null && !server.HasExited)
            {
                // Kill(true) ends the whole process tree, not just the dotnet host.
                server.Kill(true);
                server.WaitForExit();
            }
        }

        // Types one command and returns the screen printed after it.
        public string Do(string command)
        {
            // Exactly one screen answers each command, so every write must be followed by exactly
            // one ReadScreen to keep the two sides in step.
            phone.StandardInput.WriteLine(command);
            Screen = ReadScreen();
            return Screen;
        }

        public string Wait(string text, int seconds = 30)
        {
            // The phone's own wait command takes the timeout in seconds. On timeout its screen
            // contains "? not on screen", which fails the assertion.
            Do("wait " + text + " " + seconds);
            Assert.DoesNotContain("? not on screen", Screen);
            return Screen;
        }

        string ReadScreen()
        {
            var text = new StringBuilder();
            string line;
            // A null line means the phone's output closed because the process ended. The assertion
            // message then carries the partial screen for diagnosis.
            while ((line = phone.StandardOutput.ReadLine()) != null && line != "----")
            {
                text.AppendLine(line);
            }
            Assert.True(line != null, "the phone stopped:\n" + text);
            return text.ToString();
        }

        static Process Start(string dll, string arguments, string timeZone = null)
        {
            // Standard error is not redirected, so the child's errors go to the test runner's
            // console.
            var info = new ProcessStartInfo("dotnet", Path.Combine(Root, dll) + " " + arguments)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = false,
                UseShellExecute = false,
            };
            // Many servers on one machine must not run out of file watchers.
            info.Environment["DOTNET_hostBuilder__reloadConfigOnChange"] = "false";
            if (timeZone != null)
            {
                // Only StartPhone passes a time zone, so the server always runs in the default
                // zone.
                info.Environment["TZ"] = timeZone;
            }
            return Process.Start(info);
        }

        static string FindRoot()
        {
            var directory = new DirectoryInfo(AppContext.BaseDirectory);
            // Walks up from the test binaries. If no parent holds the solution, directory becomes
            // null and the loop throws.
            while (!File.Exists(Path.Combine(directory.FullName, "GartaTro.sln")))
            {
                directory = directory.Parent;
            }
            return directory.FullName;
        }

        public void Dispose()
        {
            // The phone may already have exited through quit, so it is killed only while it is
            // still running.
            if (!phone.HasExited)
            {
                phone.Kill(true);
                phone.WaitForExit();
            }
            StopServer();
            try
            {
                // An IOException, for example from a file still held open, leaves the folder in
                // place instead of failing the test.
                Directory.Delete(DataDirectory, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
