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

    /// <summary>Open dialog for a file or, with <see cref="IsFolderPicker"/>, a folder.</summary>
    public class CommonOpenFileDialog
    {
        /// <summary>When true the dialog picks a folder instead of a file.</summary>
        public bool IsFolderPicker { get; set; }

        /// <summary>The chosen file or folder path, after an Ok result.</summary>
        public string FileName { get; private set; } = "";

        public CommonFileDialogResult ShowDialog()
        {
            if (IsFolderPicker)
            {
                using (var dlg = new FolderBrowserDialog())
                {
                    if (dlg.ShowDialog() != DialogResult.OK)
                        return CommonFileDialogResult.Cancel;
                    FileName = dlg.SelectedPath;
                    return CommonFileDialogResult.Ok;
                }
            }
            using (var dlg = new OpenFileDialog())
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return CommonFileDialogResult.Cancel;
                FileName = dlg.FileName;
                return CommonFileDialogResult.Ok;
            }
        }
    }
}
