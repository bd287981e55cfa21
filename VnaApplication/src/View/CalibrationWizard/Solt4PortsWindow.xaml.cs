using System.Windows;

namespace VnaApplication.View.CalibrationWizard
{
    /// <summary>
    /// Interaction logic for Solt4PortsWindow.xaml
    /// </summary>
    public partial class Solt4PortsWindow : Window
    {
        public Solt4PortsWindow()
        {
            InitializeComponent();
        }
    }
}
