using System.Windows.Controls;

namespace VnaApplication {
    /// <summary>
    /// Interaction logic for ReadoutListBoxControl.xaml
    /// </summary>
    public partial class ReadoutListBoxControl : UserControl {

        public ReadoutListBoxControl() {
            // Must run before any use of ReadoutListBox, which the XAML creates.
            InitializeComponent();
        }
    }
}
