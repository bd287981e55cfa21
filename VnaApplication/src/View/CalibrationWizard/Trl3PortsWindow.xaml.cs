using System.Windows;

namespace VnaApplication.View.CalibrationWizard
{
    /// <summary>
    /// Interaction logic for Trl3PortsWindow.xaml
    /// </summary>
    public partial class Trl3PortsWindow : Window
    {
        public Trl3PortsWindow()
        {
            InitializeComponent();
        }
    }
}
