/*
 * Wraps a Task-returning delegate as an ICommand so bindings can start asynchronous work; Execute
 * awaits the delegate without handing its task back to the caller. The plain form ignores the
 * parameter and may check a condition, while the generic form casts the parameter to T and can
 * always execute.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Alteza.Mobile.Cross.Command
{
    /// <summary>
    /// ICommand that runs an asynchronous action and ignores the command parameter.
    /// </summary>
    public class RelayCommandAsync : ICommand
    {
        readonly Func<bool> canExecute;
        readonly Func<Task> execute;

        public RelayCommandAsync(Func<Task> execute)
            : this(execute, null)
        {
        }

        public RelayCommandAsync(Func<Task> execute, Func<bool> canExecute)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // With no condition given, the command can always run.
            return canExecute == null || canExecute();
        }

        public async void Execute(object parameter)
        {
            await execute();
        }
    }

    /// <summary>
    /// ICommand that runs an asynchronous action with the command parameter.
    /// </summary>
    public class RelayCommandAsync<T> : ICommand
    {
        readonly Func<T, Task> execute;

        public RelayCommandAsync(Func<T, Task> execute)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public async void Execute(object parameter)
        {
            // The parameter must be a T, or null when T is a reference type; anything else makes
            // the cast throw.
            await execute((T)parameter);
        }
    }
}
