using System.Windows;

namespace VnaApplication.View.PopupWindows
{
    /// <summary>
    /// Interaction logic for LimitTestWindow.xaml
    /// </summary>
    public partial class LimitTestWindow : Window
    {
        public LimitTestWindow()
        {
            InitializeComponent();
        }
    }
}
