/*
 * Shows local notifications, either normally or immediately, and cancels them by integer id.
 */
using GartaTro.Models;
using Xamarin.Essentials;

namespace GartaTro.Services
{
    public interface ILocalNotificationService
    {
        void Show<T>(NotificationRequest<T> request);

        void ShowNow<T>(NotificationRequest<T> request);

        void Cancel(int notificationId);
    }
}
