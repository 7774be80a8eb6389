/*
 * Classifies a Xamarin.Forms color as Dark or Light from its weighted RGB luminance.
 */
using GartaTro.Enums;
using Xamarin.Forms;

namespace GartaTro.Extensions
{
    public static class ColorExtension
    {
        public static ColorIntensityEnum GetColorIntensity(this Color color)
        {
            // Channels run 0 to 1, so white gives 1 - 1 = 0 and returns Dark.
            var cieBrightness = 1 - ((0.299 * color.R) + (0.587 * color.G) + (0.114 * color.B));

            return cieBrightness < 0.5 ? ColorIntensityEnum.Dark : ColorIntensityEnum.Light;
        }
    }
}
