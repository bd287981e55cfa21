using System.Windows;

namespace VnaApplication.View.CalibrationWizard
{
    /// <summary>
    /// Interaction logic for Solt3PortsWindow.xaml
    /// </summary>
    public partial class Solt3PortsWindow : Window
    {
        public Solt3PortsWindow()
        {
            InitializeComponent();
        }
    }
}
