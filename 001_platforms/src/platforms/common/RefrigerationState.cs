/*
 * Four refrigeration status levels: Default, Normal, Warning and Alarm.
 */
namespace MobileComponents
{
    public enum RefrigerationState
    {
        Default,
        Normal,
        Warning,
        Alarm
    }
}
