// Stand-in for Xamarin.Essentials: Launcher, remembering the last opened address so the device host can show it.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Uri LastOpened { get; private set; }

        public static Task<bool> CanOpenAsync(string uri)
        {
            return Task.FromResult(Uri.TryCreate(uri, UriKind.Absolute, out _));
        }

        public static Task OpenAsync(string uri)
        {
            LastOpened = new Uri(uri);
            return Task.CompletedTask;
        }
    }
}
