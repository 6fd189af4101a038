using Alteza.Mobile.Model.Vehicle;
using System;
using System.Windows.Input;

namespace Alteza.Mobile.Cross.Command
{
    /// <summary>
    /// ICommand that wraps a parameterless action and ignores the command parameter.
    /// </summary>
    public class RelayCommand : ICommand
    {
        readonly Func<bool> canExecute;
        readonly Action execute;
        readonly Action<EventModel> select;

        public RelayCommand(Action execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<EventModel> select)
        {
            this.select = select;
        }

        public RelayCommand(Action execute, Func<bool> canExecute)
        {
            // execute is required on this path.
            if (execute == null)
                throw new ArgumentNullException("execute");

            this.execute = execute;
            this.canExecute = canExecute;
        }

        #region ICommand Members
        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged;
        /// <summary>
        /// Determines whether the command can execute in its current state.
        /// </summary>
        /// <param name="parameter">Data used by the command. If the command does not require data to be passed, this object can be set to null.</param>
        /// <returns>true if this command can be executed; otherwise, false.</returns>
        public bool CanExecute(object parameter)
        {
            // With no predicate the command can always execute.
            return canExecute == null || canExecute();
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="parameter">Data used by the command. If the command does not require data to be passed, this object can be set to null.</param>
        public void Execute(object parameter)
        {
            // The parameter is ignored unless the command wraps an event action.
            if (select != null)
            {
                select(parameter as EventModel);
                return;
            }
            execute();
        }

        /// <summary>
        /// Method used to raise the ICommand.CanExecuteChanged event to indicate that the return value of the ICommand.CanExecute method has changed.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            // The event is raised only by an explicit call to this method.
            if (CanExecuteChanged != null)
                CanExecuteChanged(this, EventArgs.Empty);
        }

        #endregion
    }
} 
