/*
 * Wraps a Xamarin.Forms INavigation so each push and pop runs on the main thread through
 * Xamarin.Essentials MainThread, which lets callers navigate from any thread. The awaitable
 * methods wait for the navigation itself to finish. RemovePage only queues its work and returns at
 * once. The Navigation property hands out the raw INavigation, and calls made on it skip this
 * marshalling.
 */
using System;
using System.Threading.Tasks;
using GartaTro.Logger;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GartaTro.API
{
    public class NavigatorService : INavigatorService
    {
        private INavigation navigation;
        private ILoggerService logService;
        public NavigatorService(INavigation navigation, ILoggerService logService)
        {
            this.navigation = navigation;
            this.logService = logService;
        }
        public INavigation Navigation { get { return navigation; } }

        public async Task PopModalPageAsync(bool animate = true)
        {
            // The inner lambda awaits the pop, so the returned task completes when navigation
            // does; ConfigureAwait(false) lets the caller continue without returning to its
            // captured context.
            await MainThread.InvokeOnMainThreadAsync(async () => await navigation.PopModalAsync(animate)).ConfigureAwait(false);
        }

        public async Task PopPageAsync(bool animate = true)
        {
            await MainThread.InvokeOnMainThreadAsync(async () => await navigation.PopAsync(animate)).ConfigureAwait(false);
        }

        public async Task PopToRootAsync(bool animate = true)
        {
            await MainThread.InvokeOnMainThreadAsync(async () => await navigation.PopToRootAsync(animate)).ConfigureAwait(false);
        }

        public async Task PushModalPageAsync(Page page, bool animate = true)
        {
            await MainThread.InvokeOnMainThreadAsync(async () => await navigation.PushModalAsync(page, animate)).ConfigureAwait(false);
        }

        public async Task PushPageAsync(Page page, bool animate = true)
        {
            await MainThread.InvokeOnMainThreadAsync(async () => await navigation.PushAsync(page, animate)).ConfigureAwait(false);
        }

        public void RemovePage(Page page)
        {
            // Queued without waiting, so the caller cannot observe failures; any exception from
            // RemovePage is caught inside the queued action and logged there instead.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    navigation.RemovePage(page);
                }
                catch (Exception ex)
                {
                    logService.LogException(ex);
                }
            });
        }

    }
}
