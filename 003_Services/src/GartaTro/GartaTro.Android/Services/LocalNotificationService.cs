/*
 * Schedules local notifications with a one-shot timer per notification id, kept in a dictionary
 * that is locked for every access. Show replaces any pending timer for the id with one due at the
 * request's time. When the timer fires, ShowNow drops the entry and posts the notification on a
 * default-importance channel. Cancel stops a pending timer and also clears a notification already
 * on screen.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using GartaTro.Models;
using Plugin.CurrentActivity;

namespace GartaTro.Droid.Services
{
    // Local notifications: each is posted to the notification manager at its time, unless cancelled first.
    public class LocalNotificationService : GartaTro.Services.ILocalNotificationService
    {
        const string ChannelId = "GartaTro";

        readonly Dictionary<int, Timer> pending = new Dictionary<int, Timer>();

        public void Show<T>(NotificationRequest<T> request)
        {
            // A time already past gives a negative delay, which is clamped to zero below so the
            // notification shows at once.
            var due = request.NotifyTime.ToUniversalTime() - DateTime.UtcNow;
            lock (pending)
            {
                Cancel(request.NotificationId);
                // An infinite period makes the timer fire only once.
                pending[request.NotificationId] = new Timer(_ => ShowNow(request), null, due < TimeSpan.Zero ? TimeSpan.Zero : due, Timeout.InfiniteTimeSpan);
            }
        }

        public void ShowNow<T>(NotificationRequest<T> request)
        {
            lock (pending)
            {
                pending.Remove(request.NotificationId);
            }
            var context = CrossCurrentActivity.Current.AppContext;
            var manager = NotificationManager.FromContext(context);
            // Android keeps an existing channel when one with the same id is created again, so
            // this can run for every notification.
            manager.CreateNotificationChannel(new NotificationChannel(ChannelId, ChannelId, NotificationImportance.Default));
            manager.Notify(request.NotificationId, new Notification.Builder(context, ChannelId)
                .SetSmallIcon(Android.Resource.Drawable.IcDialogInfo)
                .SetContentTitle(request.Title)
                .SetContentText(request.Description)
                .Build());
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
            NotificationManager.FromContext(CrossCurrentActivity.Current.AppContext).Cancel(notificationId);
        }
    }
}
