using System.Windows;
using System.Windows.Controls;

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
    }
}
