/*
 * Code-behind for the single-sections calibration wizard window; the constructor only loads the
 * layout defined in XAML.
 */
using System.Windows;

namespace VnaApplication.View.CalibrationWizard
{
    /// <summary>
    /// Interaction logic for SingleSectionsCalibrationWizardWindow.xaml
    /// </summary>
    public partial class SingleSectionsCalibrationWizardWindow : Window
    {
        public SingleSectionsCalibrationWizardWindow()
        {
            InitializeComponent();
        }
    }
}
