using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using VnaApplication.ViewModel.PopupWindows;

namespace VnaApplication.View.PopupWindows
{
    /// <summary>
    /// Interaction logic for SegmentedSweepWindow.xaml
    /// </summary>
    public partial class SegmentedSweepWindow : Window
    {
        public SegmentedSweepWindow()
        {
            InitializeComponent();
        }

        private SegmentedSweepWindowViewModel ViewModel => (SegmentedSweepWindowViewModel)DataContext;

        /// <summary>
        /// A cell of the table was left: once its binding has written the value, the segments are
        /// validated again and Apply / Export re-check (as the view model asks of its view).
        /// </summary>
        private void SweepSegments_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var vm = ViewModel;
            Dispatcher.BeginInvoke(new Action(() =>
            {
                vm.ValidateSegements();
                vm.RaisCommands();
            }), DispatcherPriority.Background);
        }

        private void StartStop_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.IsStartStopMode = true;
        }

        private void CenterSpan_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.IsStartStopMode = false;
        }
    }
}
