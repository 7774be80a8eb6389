// Stand-in for Microsoft.AppCenter.Crashes: the service the app starts and enables.
using System.Threading.Tasks;

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static bool Enabled { get; private set; }

        public static Task SetEnabledAsync(bool enabled)
        {
            Enabled = enabled;
            return Task.CompletedTask;
        }
    }
}
