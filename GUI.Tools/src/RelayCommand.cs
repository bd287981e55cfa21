/*
 * Wraps a parameterless action and an optional enablement check as a WPF ICommand that controls
 * can bind to. Callers invoke RaiseCanExecuteChanged when the check's inputs change, so bound
 * controls query CanExecute again.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace GUI.Tools
{
    public class RelayCommand : ICommand
    {

        #region Member Fields

        private Func<object, bool> _canExecute = null; // defaulted to always true

        private Action _executeAction = null;

        #endregion Member Fields

        #region Public Events

        public event EventHandler CanExecuteChanged;

        #endregion Public Events

        #region Constructors

        public RelayCommand(Action executeAction)
        {
            _executeAction = executeAction;
            _canExecute = e => true;
        }

        /// <summary>
        /// With no action or check, _canExecute stays null, so CanExecute returns true and Execute
        /// does nothing.
        /// </summary>
        public RelayCommand()
        {
        }

        public RelayCommand(Action executeAction, Func<bool> canExecuteFunc)
        {
            _executeAction = executeAction;
            // The command parameter is dropped here; the check sees only the state captured by
            // canExecuteFunc.
            _canExecute = e => canExecuteFunc();
        }


        #endregion Constructors

        #region Public Methods

        public bool CanExecute(object parameter)
        {
            return (_canExecute == null || _canExecute(parameter));
        }

        public void Execute(object parameter)
        {
            if (_executeAction != null)
                _executeAction();
        }

        public void RaiseCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
            {
                // Handlers run later on the application dispatcher, not before this method
                // returns.
                Application.Current.Dispatcher.BeginInvoke(new Action(() => CanExecuteChanged(this, EventArgs.Empty)));
            }
        }

        #endregion Public Methods
    }
}
