// Stand-in for Xamarin.Essentials: DeviceDisplay.MainDisplayInfo, the phone's screen (pixels and density);
// the device host may set another screen.
namespace Xamarin.Essentials
{
    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density)
        {
            Width = width;
            Height = height;
            Density = density;
        }

        public double Width { get; }

        public double Height { get; }

        public double Density { get; }
    }

    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo { get; set; } = new DisplayInfo(1080, 2340, 2.75);
    }
}
