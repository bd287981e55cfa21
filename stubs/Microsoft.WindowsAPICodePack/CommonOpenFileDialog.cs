// Stand-in for the outside library Microsoft.WindowsAPICodePack.Shell (Windows API Code Pack),
// which is not served here. It holds only the members the project calls (WindowService's folder
// picker) and hands on to the framework's own WinForms dialogs.
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    /// <summary>Result of <see cref="CommonOpenFileDialog.ShowDialog"/>.</summary>
    public enum CommonFileDialogResult
    {
        Ok = 1,
        Cancel = 2,
    }

    /// <summary>Open dialog for a folder (the project always sets <see cref="IsFolderPicker"/>).</summary>
    public class CommonOpenFileDialog
    {
        public bool IsFolderPicker { get; set; }

        /// <summary>The chosen folder path, after an Ok result.</summary>
        public string FileName { get; private set; } = "";

        public CommonFileDialogResult ShowDialog()
        {
            using (var dlg = new FolderBrowserDialog())
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return CommonFileDialogResult.Cancel;
                FileName = dlg.SelectedPath;
                return CommonFileDialogResult.Ok;
            }
        }
    }
}
