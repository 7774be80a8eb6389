/*
 * Log statuses numbered 1 to 3; a default value of 0 names none.
 */
namespace GartaTro.Enums
{
    public enum ModuleLogStatus
    {
        Complete = 1,

        Incomplete = 2,

        Waiting = 3
    }
}
