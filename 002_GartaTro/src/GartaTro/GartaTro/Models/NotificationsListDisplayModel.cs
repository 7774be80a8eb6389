/*
 * One notification row: who raised it and when, its dismissal details with reason and action, and
 * the cabinet it concerns.
 */
using System;

namespace GartaTro.Models
{
    public class NotificationsListDisplayModel : IBaseListDisplayModel
    {
        public int NotificationID { get; set; }

        public string NotificationText { get; set; }

        public int NotificationTypeID { get; set; }

        public string NotificationType { get; set; }

        public int SiteID { get; set; }

        public string RaisedBy { get; set; }

        public DateTime RaisedOn { get; set; }

        /// <summary>
        /// Nullable, so an unknown dismissal state stays null rather than reading as false; the
        /// dismissal fields below are nullable for the same reason.
        /// </summary>
        public bool? IsDismissed { get; set; }

        public DateTime? DismmisedOn { get; set; }

        public string DismissedBy { get; set; }

        public int? ReasonID { get; set; }

        public string ReasonText { get; set; }

        public int? ActionID { get; set; }

        public string ActionText { get; set; }

        public string Remarks { get; set; }

        public string CabinetID { get; set; }

        public string CabinetName { get; set; }

        public string DisplayText
        {
            get => NotificationText;
            set => NotificationText = value;
        }

        /// <summary>
        /// A plain auto-property: unlike models based on BaseNotifyPropertyChanged, a change of
        /// selection here is not announced.
        /// </summary>
        public bool IsCellItemSelected { get; set; }
    }
}
