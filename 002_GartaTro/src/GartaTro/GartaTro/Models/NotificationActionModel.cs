namespace GartaTro.Models
{
    /// <summary>
    /// A reason (ReasonID, ReasonText) or a corrective action (ActionID, ActionText, ReasonID) for dismissing an alarm.
    /// </summary>
    public class NotificationActionModel : IBaseListDisplayModel
    {
        public int ReasonID { get; set; }

        public string ReasonText { get; set; }

        public int ActionID { get; set; }

        public string ActionText { get; set; }

        public string DisplayText
        {
            get => ActionText ?? ReasonText;
            set
            {
            }
        }

        public bool IsCellItemSelected { get; set; }
    }
}
