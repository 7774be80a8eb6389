// Stand-in for Xamarin.Essentials: Connectivity.NetworkAccess, Internet unless the device host sets the phone offline.
namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        None = 1,
        Internet = 4
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess { get; set; } = NetworkAccess.Internet;
    }
}
