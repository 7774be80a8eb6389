/*
 * Comparison operators; Equals is 0 and therefore the default.
 */
namespace GartaTro.Enums
{
    public enum OperatorType
    {
        Equals = 0,

        LessThan = 1,

        GreaterThan = 2
    }
}
