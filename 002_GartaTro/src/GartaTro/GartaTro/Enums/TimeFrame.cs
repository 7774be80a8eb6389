/*
 * Time ranges numbered 0 to 3; Default is 0 and Custom is 3.
 */
namespace GartaTro.Enums
{
    public enum TimeFrame
    {
        Default = 0,

        OneDay = 1,

        OneWeek = 2,

        Custom = 3
    }
}
