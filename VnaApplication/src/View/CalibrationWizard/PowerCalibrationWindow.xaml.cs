using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using VnaApplication.ViewModel.Common;

namespace VnaApplication.View.CalibrationWizard
{
    /// <summary>
    /// Interaction logic for PowerCalibrationWindow.xaml
    /// </summary>
    public partial class PowerCalibrationWindow : Window
    {
        public PowerCalibrationWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A cell of the table was left: once its binding has written the value, Apply and OK
        /// re-check (their commands do not re-query by themselves).
        /// </summary>
        private void Table_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var vm = (VnaDialogViewModelBase)DataContext;
            Dispatcher.BeginInvoke(new Action(vm.RaiseCanExecuteButtonChanged), DispatcherPriority.Background);
        }
    }
}
