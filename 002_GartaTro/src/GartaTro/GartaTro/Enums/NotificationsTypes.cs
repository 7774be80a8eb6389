/*
 * Alert is 1 and Alarm is 2; a default value of 0 names neither.
 */
namespace GartaTro.Enums
{
    public enum NotificationsTypes
    {
        Alert = 1,

        Alarm = 2
    }
}
