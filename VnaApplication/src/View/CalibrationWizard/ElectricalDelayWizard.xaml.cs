using System.Windows;

namespace VnaApplication.View.CalibrationWizard
{
    /// <summary>
    /// Interaction logic for ElectricalDelayWizard.xaml
    /// </summary>
    public partial class ElectricalDelayWizard : Window
    {
        public ElectricalDelayWizard()
        {
            InitializeComponent();
        }
    }
}
