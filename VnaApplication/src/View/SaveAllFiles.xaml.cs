using System.Windows.Controls;
using VnaApplication.Services.View.Interfaces;

namespace VnaApplication.View
{
    /// <summary>
    /// Interaction logic for SaveAllFiles.xaml: the "save all" add-on shown in the save file dialog.
    /// </summary>
    public partial class SaveAllFiles : ContentControl, IWindowExt
    {
        public SaveAllFiles()
        {
            InitializeComponent();
        }
    }
}
