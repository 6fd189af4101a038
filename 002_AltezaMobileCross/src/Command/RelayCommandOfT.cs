/*
 * Wraps an action that takes a typed parameter as an ICommand; the optional condition ignores the
 * parameter, and without one the command can always run.
 */
using System;
using System.Windows.Input;

namespace Alteza.Mobile.Cross.Command
{
    /// <summary>
    /// ICommand that wraps an action taking the command parameter.
    /// </summary>
    public class RelayCommand<T> : ICommand
    {
        readonly Func<bool> canExecute;
        readonly Action<T> execute;

        public RelayCommand(Action<T> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<T> execute, Func<bool> canExecute)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute();
        }

        public void Execute(object parameter)
        {
            // The cast throws unless the parameter is a T or, for a reference T, null.
            execute((T)parameter);
        }
    }
}
