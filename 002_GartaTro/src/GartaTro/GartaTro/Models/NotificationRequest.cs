/*
 * A notification's id, title, description and time, plus a payload of any type T.
 */
using System;

namespace GartaTro.Models
{
    public class NotificationRequest<T>
    {
        public int NotificationId { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public DateTime NotifyTime { get; set; }

        public T Data { get; set; }
    }
}
