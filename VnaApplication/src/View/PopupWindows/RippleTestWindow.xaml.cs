using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using VnaApplication.ViewModel.Common;

namespace VnaApplication.View.PopupWindows
{
    /// <summary>
    /// Interaction logic for RippleTestWindow.xaml
    /// </summary>
    public partial class RippleTestWindow : Window
    {
        public RippleTestWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The band number column shows the row header: the one-based position of the band.
        /// </summary>
        private void RippleTestTable_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = e.Row.GetIndex() + 1;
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
