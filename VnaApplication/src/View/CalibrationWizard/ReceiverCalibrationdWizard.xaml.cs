/*
 * Code-behind for the receiver calibration wizard window; the constructor only loads the layout
 * defined in XAML.
 */
using System.Windows;

namespace VnaApplication.View.CalibrationWizard
{
    /// <summary>
    /// Interaction logic for ReceiverCalibrationdWizard.xaml
    /// </summary>
    public partial class ReceiverCalibrationdWizard : Window
    {
        public ReceiverCalibrationdWizard()
        {
            InitializeComponent();
        }
    }
}
