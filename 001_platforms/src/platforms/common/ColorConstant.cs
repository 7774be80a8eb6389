/*
 * Holds shared PIN-pad colours. PinUnlockView paints entered-digit boxes with
 * PinPlaceHolderFillColor and empty or cleared boxes with PinUnSelectedPlaceHolderFillColor.
 */
namespace MobileComponents
{
    public static class ColorConstant
    {
        public static Xamarin.Forms.Color PinPlaceHolderFillColor = Xamarin.Forms.Color.FromHex("00539E");
        public static Xamarin.Forms.Color NumPadCancelColor = Xamarin.Forms.Color.FromHex("ec404b");
        public static Xamarin.Forms.Color NumPadOkColor = Xamarin.Forms.Color.FromHex("5eba00");
        public static Xamarin.Forms.Color PinUnSelectedPlaceHolderFillColor = Xamarin.Forms.Color.FromHex("FFFFFF");
    }
}
