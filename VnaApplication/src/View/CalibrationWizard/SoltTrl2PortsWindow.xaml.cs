using System.Windows;

namespace VnaApplication.View.CalibrationWizard
{
    /// <summary>
    /// Interaction logic for SoltTrl2PortsWindow.xaml
    /// </summary>
    public partial class SoltTrl2PortsWindow : Window
    {
        public SoltTrl2PortsWindow()
        {
            InitializeComponent();
        }
    }
}
