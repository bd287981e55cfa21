/*
 * Wraps caller-supplied delegates as a WPF ICommand: Execute and CanExecute pass the parameter
 * straight to them, and RasieCanExecuteChanged lets the owner tell bound controls to re-query
 * CanExecute.
 */
using System;
using System.Windows.Input;

namespace Extended.Windows.Controls
{
    public class RealyCommand : ICommand
    {
        #region Private Member

        private Func<Object, Boolean> _canExecute;

        private Action<Object> _executeAction;

        #endregion

        #region Construct

        public RealyCommand(Action<Object> executeAction, Func<Object, Boolean> canExecute)
        {
            this._executeAction = executeAction;
            this._canExecute = canExecute;
        }

        public RealyCommand(Action<Object> executeAction)
        {
            this._executeAction = executeAction;
            // With no predicate supplied, CanExecute returns true for every parameter.
            this._canExecute = delegate { return true; };
        }

        #endregion

        #region ICommand Members

        public bool CanExecute(object parameter)
        {
            return this._canExecute(parameter);
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter)
        {
            this._executeAction(parameter);
        }

        public void RasieCanExecuteChanged()
        {
            // The null check skips raising the event when no handler is subscribed.
            if (this.CanExecuteChanged != null)
            {
                this.CanExecuteChanged(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
