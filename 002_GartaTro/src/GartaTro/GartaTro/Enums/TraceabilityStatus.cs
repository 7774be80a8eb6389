/*
 * Traceability stages numbered 0 to 4, with Default at 0.
 */
namespace GartaTro.Enums
{
    public enum TraceabilityStatus
    {
        Default = 0,

        Opening = 1,

        Freezing = 2,

        Defrosting = 3,

        Closing = 4
    }
}
