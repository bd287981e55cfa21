using System.Windows;

namespace VnaApplication.View.CalibrationWizard
{
    /// <summary>
    /// Interaction logic for PortExtensionWindow.xaml
    /// </summary>
    public partial class PortExtensionWindow : Window
    {
        public PortExtensionWindow()
        {
            InitializeComponent();
        }
    }
}
