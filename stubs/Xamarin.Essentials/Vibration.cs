// Stand-in for Xamarin.Essentials: Vibration, counting the vibrations so the device host can show them.
namespace Xamarin.Essentials
{
    public static class Vibration
    {
        public static int Count { get; private set; }

        public static void Vibrate()
        {
            Count++;
        }
    }
}
