/*
 * Code-behind for the connection manager window; the constructor only loads the layout defined in
 * XAML.
 */
using System.Windows;

namespace VnaApplication.View.ConnectionManager
{
    /// <summary>
    /// Interaction logic for ConnectionManagerWindow.xaml
    /// </summary>
    public partial class ConnectionManagerWindow : Window
    {
        public ConnectionManagerWindow()
        {
            InitializeComponent();
        }
    }
}
