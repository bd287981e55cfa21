using System.Windows;

namespace VnaApplication.View.CalibrationWizard
{
    /// <summary>
    /// Interaction logic for DefineStandardsWindow.xaml
    /// </summary>
    public partial class DefineStandardsWindow : Window
    {
        public DefineStandardsWindow()
        {
            InitializeComponent();
        }
    }
}
