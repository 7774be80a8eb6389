/*
 * A reminder due at ExecuteAt for one site and one task, with a description and creator and
 * modifier fields; it has no ModifiedOn or ModifiedByID.
 */
using System;

namespace GartaTro.Models
{
    public class ScheduledReminder
    {
        public DateTime ExecuteAt { get; set; }

        public int SiteID { get; set; }

        public int Reminderfor { get; set; }

        public string Description { get; set; }

        public string TaskName { get; set; }

        public int TaskID { get; set; }

        public string CreatedBy { get; set; }

        public int CreatedByID { get; set; }

        public DateTime CreatedOn { get; set; }

        public string ModifiedBy { get; set; }
    }
}
