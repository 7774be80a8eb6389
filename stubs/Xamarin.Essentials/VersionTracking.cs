// Stand-in for Xamarin.Essentials: VersionTracking.CurrentVersion, the version of the running app's assembly.
using System.Reflection;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class VersionTracking
    {
        /// <summary>
        /// Taken from the assembly version here; Xamarin.Essentials reads the app package's version
        /// name.
        /// </summary>
        public static string CurrentVersion
        {
            get
            {
                var assembly = Application.Current?.GetType().Assembly ?? Assembly.GetEntryAssembly();
                return assembly.GetName().Version.ToString(3);
            }
        }
    }
}
