using System.Windows;

namespace VnaApplication.View.CalibrationWizard.Tcal
{
    /// <summary>
    /// Interaction logic for Tcal2PortsWindow.xaml
    /// </summary>
    public partial class Tcal2PortsWindow : Window
    {
        public Tcal2PortsWindow()
        {
            InitializeComponent();
        }
    }
}
