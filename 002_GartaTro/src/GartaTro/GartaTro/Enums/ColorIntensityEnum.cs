/*
 * Two intensities numbered by declaration order: Dark is 0 and Light is 1.
 */
namespace GartaTro.Enums
{
    public enum ColorIntensityEnum
    {
        Dark,

        Light
    }
}
