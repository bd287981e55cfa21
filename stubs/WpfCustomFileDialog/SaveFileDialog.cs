// Stand-in for the outside library WpfCustomFileDialog (a save dialog that hosts an add-on WPF
// control), which is not served here. It holds only the members the project calls
// (WindowService.ShowSaveFileDialog<T>) and hands on to the framework's own
// Microsoft.Win32.SaveFileDialog, which cannot host a control: the add-on T is shown in a small
// window of its own, at the bottom (FileDlgStartLocation) and above the save dialog, for as long as
// that dialog is open. The control's own bindings hand its state on as the user changes it, as in
// the library's dialog. The view mode and OK caption are kept but have no effect.
using System.Linq;
using System.Windows;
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
            // Both windows belong to the program's active window; the save dialog disables only
            // that one, so the add-on stays usable while it is open.
            var owner = Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive) ?? Application.Current?.MainWindow;
            var addon = new Window
            {
                Title = Title, Content = new T(), Owner = owner, Topmost = true, ShowInTaskbar = false, ShowActivated = false,
                WindowStyle = WindowStyle.ToolWindow, ResizeMode = ResizeMode.NoResize, SizeToContent = SizeToContent.WidthAndHeight,
            };
            addon.Show();
            var area = SystemParameters.WorkArea;
            addon.Left = area.Left + (area.Width - addon.ActualWidth) / 2;
            addon.Top = area.Bottom - addon.ActualHeight;
            try
            {
                var dlg = new Microsoft.Win32.SaveFileDialog { Filter = Filter, Title = Title };
                var res = dlg.ShowDialog(owner);
                FileName = dlg.FileName;
                return res;
            }
            finally
            {
                addon.Close();
            }
        }
    }
}
