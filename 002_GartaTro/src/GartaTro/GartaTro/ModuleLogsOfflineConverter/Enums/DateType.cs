/*
 * Date, time or date-time kinds numbered 1 to 3; a value of 0 names none.
 */
namespace GartaTro.ModuleLogsOfflineConverter
{
    public enum DateType
    {
        IsDateOnly = 1,

        IsTimeOnly = 2,

        IsDateTime = 3
    }
}
