/*
 * Plays a press-style pulse on any Xamarin.Forms view by shrinking it to 90% and back, 100 ms
 * linear per step, on the main thread. Any failure is reported through MessagingCenter instead of
 * being thrown.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MobileComponents.Extensions
{
    public static class AnimationExtensions
    {
        public static async Task ApplyScaleEffect(this View view)
        {
            try
            {
                await MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    await view.ScaleTo(0.9, 100, Easing.Linear);
                    await view.ScaleTo(1, 100, Easing.Linear);
                });
            }
            catch (Exception ex)
            {
                // Only the stack trace is sent, not the exception message.
                MessagingCenter.Send<string, object>(SharedConstants.MessageCenterConstants.ExceptionOccuredEvent, SharedConstants.MessageCenterConstants.MessageCenterLogEventsCommonKey, ex.StackTrace);
            }
        }
    }
}
