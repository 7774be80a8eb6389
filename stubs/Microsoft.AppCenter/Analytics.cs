// Stand-in for Microsoft.AppCenter.Analytics: events tracked while Analytics is started and enabled are kept in Events.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        private static bool enabled = true;

        public static List<(DateTime Time, string Name, IDictionary<string, string> Properties)> Events { get; } = new List<(DateTime, string, IDictionary<string, string>)>();

        public static Task SetEnabledAsync(bool enabled)
        {
            // Kept in memory only, while App Center itself persists the enabled state across app
            // launches.
            Analytics.enabled = enabled;
            return Task.CompletedTask;
        }

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            if (enabled && AppCenter.Services.Contains(typeof(Analytics)))
            {
                lock (Events)
                {
                    Events.Add((DateTime.UtcNow, name, properties));
                }
            }
        }
    }
}
