using System;
using System.Windows;
using System.Windows.Threading;

namespace VnaApplication.View
{
    /// <summary>
    /// Interaction logic for SplashScreenView.xaml. The splash runs on its own thread and dispatcher.
    /// </summary>
    public partial class SplashScreenView : Window
    {
        public SplashScreenView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called from the main UI thread once the main window is shown: the close is handed to the
        /// splash thread's dispatcher, which then shuts down so that thread ends.
        /// </summary>
        public void AppLoadingCompleted()
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                Close();
                Dispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
            }));
        }
    }
}
