/*
 * Code-behind for the sub-class wizard window; the constructor only loads the layout defined in
 * XAML, nothing else.
 */
using System.Windows;

namespace VnaApplication.View.CalibrationWizard
{
    /// <summary>
    /// Interaction logic for SpecifySubClassWizardWindow.xaml
    /// </summary>
    public partial class SpecifySubClassWizardWindow : Window
    {
        public SpecifySubClassWizardWindow()
        {
            InitializeComponent();
        }
    }
}
