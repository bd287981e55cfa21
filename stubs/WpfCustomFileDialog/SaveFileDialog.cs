// Stand-in for the outside library WpfCustomFileDialog (a save dialog that hosts an add-on WPF
// control), which is not served here. It holds only the members the project calls
// (WindowService.ShowSaveFileDialog<T>) and hands on to the framework's own
// Microsoft.Win32.SaveFileDialog. That dialog cannot host a control, so the add-on T is not shown,
// and the placement, view mode and OK caption are kept but have no effect.
using System.Windows.Controls;

namespace WpfCustomFileDialog
{
    /// <summary>Where the add-on control sits in the dialog.</summary>
    public enum AddonWindowLocation
    {
        Bottom,
    }

    public static class NativeMethods
    {
        /// <summary>View mode of the dialog's file list.</summary>
        public enum FolderViewMode
        {
            Title,
        }
    }

    /// <summary>Save dialog with an add-on control of type T.</summary>
    public class SaveFileDialog<T> where T : ContentControl, new()
    {
        public string Filter { get; set; }
        public string Title { get; set; }
        public AddonWindowLocation FileDlgStartLocation { get; set; }
        public NativeMethods.FolderViewMode FileDlgDefaultViewMode { get; set; }
        public string FileDlgOkCaption { get; set; }

        /// <summary>The chosen path, after ShowDialog.</summary>
        public string FileName { get; private set; } = "";

        public bool? ShowDialog()
        {
            var dlg = new Microsoft.Win32.SaveFileDialog { Filter = Filter, Title = Title };
            var res = dlg.ShowDialog();
            FileName = dlg.FileName;
            return res;
        }
    }
}
