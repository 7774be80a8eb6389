/*
 * Numbered 0 to 6 by declaration order, so FIFTEEN is 1 and SIX is 6.
 */
namespace GartaTro.Enums
{
    public enum DeviceAutoOFFIntervalEnum
    {
        NEVER = 0,
        FIFTEEN,
        THIRTY,
        ONE,
        TWO,
        FOUR,
        SIX
    }
}
