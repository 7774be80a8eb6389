// Stand-in for the phone: `Device --data DIR` starts the app, prints the screen, and reads one command a line
// (show, tap, type, pick, back, wait, push, probe, bluetooth, network, sleep, resume, quit; see README.md);
// `--notification JSON` starts it as a tapped push notification does.
using System;
using System.IO;

namespace DeviceHost
{
    public static class Program
    {
        public const string EndOfScreen = "----";

        public static int Main(string[] args)
        {
            var data = Path.Combine(Path.GetTempPath(), "gartatro-device");
            string notification = null;
            for (var i = 0; i < args.Length - 1; i++)
            {
                if (args[i] == "--data")
                {
                    data = args[i + 1];
                }
                if (args[i] == "--notification")
                {
                    // The data of a tapped push notification.
                    notification = args[i + 1];
                }
            }
            var phone = new Phone(Path.GetFullPath(data));
            phone.Start(notification);
            Console.WriteLine(phone.Show() + EndOfScreen);
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                Console.WriteLine(phone.Execute(line) + EndOfScreen);
            }
            // Closing the app sends it to the background first, as Android does before it ends the process.
            phone.Execute("sleep");
            // Only OnPause ran; Android also calls OnStop when an app goes to the background.
            return 0;
        }
    }
}
