/*
 * A scheduled reminder paired with the request URI it is sent to.
 */
namespace GartaTro.Models
{
    public class ReminderRequest
    {
        public string RequestUri { get; set; }

        public ScheduledReminder Reminder { get; set; }
    }
}
