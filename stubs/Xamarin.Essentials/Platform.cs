// Stand-in for Xamarin.Essentials: the app's data folder (a phone's app storage), shared by the stand-ins
// that keep files (Preferences, MonkeyCache, Plugin.Media). The device host sets it from --data DIR.
using System.IO;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        private static string appDataDirectory = Path.Combine(Path.GetTempPath(), "GartaTro");

        public static string AppDataDirectory
        {
            get
            {
                Directory.CreateDirectory(appDataDirectory);
                return appDataDirectory;
            }
            set
            {
                appDataDirectory = value;
            }
        }
    }
}
