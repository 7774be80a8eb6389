// Stand-in for Xamarin.Essentials: MainThread, running work on the UI thread of the Xamarin.Forms stand-in (Device).
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class MainThread
    {
        public static void BeginInvokeOnMainThread(Action action)
        {
            Device.BeginInvokeOnMainThread(action);
        }

        public static Task InvokeOnMainThreadAsync(Func<Task> funcTask)
        {
            return Device.InvokeOnMainThreadAsync(funcTask);
        }

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> funcTask)
        {
            return Device.InvokeOnMainThreadAsync(funcTask);
        }
    }
}
