/*
 * Code-behind for the trace allocation window; the constructor only loads the layout defined in
 * XAML.
 */
using System.Windows;

namespace VnaApplication.View.GraphWindow.AllocateTraces
{
    /// <summary>
    /// Interaction logic for AllocateTracesWindow.xaml
    /// </summary>
    public partial class AllocateTracesWindow : Window
    {
        public AllocateTracesWindow()
        {
            InitializeComponent();
        }
    }
}
