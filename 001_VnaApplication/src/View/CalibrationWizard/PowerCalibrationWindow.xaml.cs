using System.Windows;

namespace VnaApplication.View.CalibrationWizard
{
    /// <summary>
    /// Interaction logic for PowerCalibrationWindow.xaml
    /// </summary>
    public partial class PowerCalibrationWindow : Window
    {
        public PowerCalibrationWindow()
        {
            InitializeComponent();
        }
    }
}
