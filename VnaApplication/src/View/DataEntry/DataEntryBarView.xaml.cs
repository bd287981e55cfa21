using System.Windows.Controls;

namespace VnaApplication.View.DataEntry
{
    /// <summary>
    /// Interaction logic for DataEntryBarView.xaml
    /// </summary>
    public partial class DataEntryBarView : UserControl
    {
        public DataEntryBarView()
        {
            InitializeComponent();
        }
    }
}
