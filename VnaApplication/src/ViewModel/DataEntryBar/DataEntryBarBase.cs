/*
 * A hideable data-entry bar base in which the OK and Cancel commands and keyboard input all end in
 * OnOk or OnCancel, and both of those hide the bar. When a value has been prepared in
 * SendValueObj, OnOk copies it into the subclass's PropertyCmd and sends its SCPI command.
 * Subclasses supply PropertyCmd and map other keys to units. OK is gated by IsOkEnabled, and the
 * plain SendScpiCommand path also by IsSendScpiCommandEnabled. The tooltip class holds shared
 * translated texts for the bar's step, accept and close buttons.
 */
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using VnaApplication.Model;
using VnaApplication.ViewModel.Commands;
using VnaApplication.ViewModel.Localization;
using static VnaApplication.Properties.Resources;

namespace VnaApplication.ViewModel.DataEntryBar
{
    public abstract class DataEntryBarBase : ViewModelBase
    {
        /// <summary>
        /// Starts true, so the bar is hidden until something shows it.
        /// </summary>
        private bool _isHidden = true;
        public bool IsHidden
        {
            get { return _isHidden; }
            set
            {
                _isHidden = value;
                RaisePropertyChanged(nameof(IsHidden));
            }
        }

        public bool IsNeedSelectAll { get; set; } = true;
        public object SendValueObj { get; set; }

        public RelayCommand CancelCommand { get; private set; }
        public RelayCommand OkCommand { get; private set; }

        private bool _IsOkEnabled;
        public bool IsOkEnabled
        {
            get { return _IsOkEnabled; }
            set
            {
                _IsOkEnabled = value;
                RaisePropertyChanged(nameof(IsOkEnabled));
                // Lets bound OK buttons re-query the CanExecute lambda, which reads this flag.
                OkCommand.RaiseCanExecuteChanged();
            }
        }

        public DataEntryBarBase()
        {
            OkCommand = new RelayCommand(() => OnOk(), () => IsOkEnabled);
            CancelCommand = new RelayCommand(() => OnCancel());
        }

        public abstract PropertyCommandViewModel PropertyCmd { get; set; }

        protected virtual void OnOk()
        {
            // This check is needed because OnKeyDown calls OnOk directly, bypassing the command's
            // CanExecute.
            if (!IsOkEnabled)
                return;
            IsHidden = true;
            // With no prepared value the bar only hides and nothing is sent.
            if (SendValueObj != null)
            {
                PropertyCmd.SendValue = SendValueObj;
                PropertyCmd.SendScpiCommand();
            }
        }

        protected virtual void OnCancel()
        {
            IsHidden = true;
        }

        protected bool IsSendScpiCommandEnabled { get; set; } = true;

        public virtual void SendScpiCommand()
        {
            if(CanSendScpiCommand())
                PropertyCmd.SendScpiCommand();
        }

        private bool CanSendScpiCommand() => IsOkEnabled && IsSendScpiCommandEnabled;

        protected virtual void OnKeyDown(KeyEventArgs e)
        {
            // Return and ImeAccept confirm, while Cancel, Escape and Clear dismiss; every other
            // key goes to the subclass as a possible unit choice.
            if (e.Key == Key.Return || e.Key == Key.ImeAccept)
                OnOk();
            else if (e.Key == Key.Cancel || e.Key == Key.Escape || e.Key == Key.Clear)
                OnCancel();
            else
            {
                SelectUnitByKey(e.Key);
            }
        }

        protected abstract void SelectUnitByKey(Key key);
    }

    public class DataEntryButtonsToolTips : ViewModelBase
    {
        public static TranslatedItem StepUp { get; private set; } = new TranslatedItem(() => COMMAND_DATA_ENTRY_STEP_UP_T_P);
        public static TranslatedItem StepDown { get; private set; } = new TranslatedItem(() => COMMAND_DATA_ENTRY_STEP_DOWN_T_P);
        public static TranslatedItem Accept { get; private set; } = new TranslatedItem(() => COMMAND_DATA_ENTRY_ACCEPT_T_P);
        public static TranslatedItem Close { get; private set; } = new TranslatedItem(() => COMMAND_DATA_ENTRY_CLOSE_T_P);
    }
}
