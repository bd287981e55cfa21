using System.Windows.Controls;

namespace VnaApplication
{
    /// <summary>
    /// Interaction logic for SectionControl.xaml
    /// </summary>
    public partial class SectionControl : UserControl
    {
        public SectionControl()
        {
            // Loads the XAML; the Section grid field is null until this runs.
            InitializeComponent();
        }
    }
}
