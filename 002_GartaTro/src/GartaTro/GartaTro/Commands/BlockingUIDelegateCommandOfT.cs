/*
 * Wraps a delegate that takes a typed parameter as a command run by BlockingUIDelegateCommand's
 * shared runner, so these commands queue with the non-generic ones.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace GartaTro.Commands
{
    /// <summary>
    /// BlockingUIDelegateCommand whose delegate takes the command parameter.
    /// </summary>
    public class BlockingUIDelegateCommand<T> : ICommand
    {
        private readonly Func<T, Task> execute;

        public event EventHandler CanExecuteChanged;

        public BlockingUIDelegateCommand(Func<T, Task> execute)
        {
            this.execute = execute;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public async void Execute(object parameter)
        {
            // A parameter that is not a T, null included, reaches the delegate as default(T), such
            // as 0 for int.
            await BlockingUIDelegateCommand.RunBlockingAsync(() => execute(parameter is T value ? value : default));
        }
    }
}
