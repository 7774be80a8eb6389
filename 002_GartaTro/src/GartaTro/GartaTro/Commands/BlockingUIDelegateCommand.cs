using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace GartaTro.Commands
{
    /// <summary>
    /// Runs its delegate with the UI blocked: App.ShouldBlockUI shows the page's touch-catching overlay
    /// until the delegate ends and a short settle time passes. One command runs at a time; a command
    /// executed meanwhile (a second tap, or one started from inside another) waits its turn.
    /// </summary>
    public class BlockingUIDelegateCommand : ICommand
    {
        /// <summary>
        /// Static, so this one semaphore is shared by every BlockingUIDelegateCommand and its
        /// generic form across all pages.
        /// </summary>
        private static readonly SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);
        private readonly Func<Task> execute;

        public event EventHandler CanExecuteChanged;

        public BlockingUIDelegateCommand(Func<Task> execute)
        {
            this.execute = execute;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public async void Execute(object parameter)
        {
            await RunBlockingAsync(execute);
        }

        internal static async Task RunBlockingAsync(Func<Task> action)
        {
            await semaphore.WaitAsync();
            App.Instance.ShouldBlockUI = true;
            try
            {
                await action();
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed, because Execute is async void and an
                // exception escaping it would reach no caller.
                App.Logger?.LogException(e);
            }
            finally
            {
                // The delay also runs after an exception, so the overlay stays up for the settle
                // time before the next queued command can start.
                await Task.Delay(GlobalConstants.BlockingUiTimeoutInMillis);
                App.Instance.ShouldBlockUI = false;
                semaphore.Release();
            }
        }
    }
}
