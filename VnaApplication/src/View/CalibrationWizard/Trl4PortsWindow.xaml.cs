using System.Windows;

namespace VnaApplication.View.CalibrationWizard
{
    /// <summary>
    /// Interaction logic for Trl4PortsWindow.xaml
    /// </summary>
    public partial class Trl4PortsWindow : Window
    {
        public Trl4PortsWindow()
        {
            InitializeComponent();
        }
    }
}
