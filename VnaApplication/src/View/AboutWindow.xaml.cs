using System;
using System.Windows;

namespace VnaApplication.View
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The view model has no copy command, so the view puts the shown information on the clipboard.
        /// </summary>
        private void CopyInfo_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetText(string.Join(Environment.NewLine, ApplicationName.Text, HardwareInfo.Text, TcalInfo.Text, InstrumentOptions.Text, PcOptions.Text));
        }
    }
}
