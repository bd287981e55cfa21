using System.Windows;

namespace VnaApplication.View.PopupWindows
{
    /// <summary>
    /// Interaction logic for BiasTeeWindow.xaml
    /// </summary>
    public partial class BiasTeeWindow : Window
    {
        public BiasTeeWindow()
        {
            InitializeComponent();
        }
    }
}
