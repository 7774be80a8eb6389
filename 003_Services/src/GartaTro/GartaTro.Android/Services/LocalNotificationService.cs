using System;
using System.Collections.Generic;
using System.Threading;
using GartaTro.Models;

namespace GartaTro.Droid.Services
{
    // Local notifications: each is shown on the device at its time, unless cancelled first.
    public class LocalNotificationService : GartaTro.Services.ILocalNotificationService
    {
        public static readonly List<string> Shown = new List<string>();

        readonly Dictionary<int, Timer> pending = new Dictionary<int, Timer>();

        public void Show<T>(NotificationRequest<T> request)
        {
            var due = request.NotifyTime.ToUniversalTime() - DateTime.UtcNow;
            lock (pending)
            {
                Cancel(request.NotificationId);
                pending[request.NotificationId] = new Timer(_ => ShowNow(request), null, due < TimeSpan.Zero ? TimeSpan.Zero : due, Timeout.InfiniteTimeSpan);
            }
        }

        public void ShowNow<T>(NotificationRequest<T> request)
        {
            lock (pending)
            {
                pending.Remove(request.NotificationId);
            }
            lock (Shown)
            {
                Shown.Add(request.Title + ": " + request.Description);
            }
        }

        public void Cancel(int notificationId)
        {
            lock (pending)
            {
                if (pending.TryGetValue(notificationId, out var timer))
                {
                    timer.Dispose();
                    pending.Remove(notificationId);
                }
            }
        }
    }
}
