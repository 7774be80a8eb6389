/*
 * Values match the member names, ONE is 1 and TWENTY is 20, so a default value of 0 names no
 * member.
 */
namespace GartaTro.Enums
{
    public enum DeviceMeasureIntervalEnum
    {
        ONE = 1,
        FIVE = 5,
        TEN = 10,
        TWENTY = 20
    }
}
