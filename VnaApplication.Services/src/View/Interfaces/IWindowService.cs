using System;
using System.ComponentModel;

namespace VnaApplication.Services.View.Interfaces
{
    /// <summary>
    /// Opens and closes the program's dialog windows and the file / folder pickers. Implemented by
    /// <see cref="VnaApplication.Services.View.Services.WindowService"/>; the view models receive it
    /// through Unity. Holds the members of WindowService that the callers use.
    /// </summary>
    public interface IWindowService
    {
        /// <summary>Raised after the current window has closed; cleared after each window.</summary>
        event EventHandler Closed;

        /// <summary>Raised while the current window is closing; a handler can cancel it.</summary>
        event CancelEventHandler Closing;

        /// <summary>Closes the current dialog, then opens the window registered for the view model's type as a modal dialog.</summary>
        void ShowWindow(object viewModel);

        /// <summary>Closes the current dialog, if any.</summary>
        void CloseCurrentWindow();

        /// <summary>The view model of the current dialog, or null when none is open.</summary>
        object GetCurrrentWindowViewModel();

        bool? ShowLoadFileDialog(string filter, out string fileName);

        bool? ShowSaveFileDialog(string filter, out string fileName);

        /// <summary>Save dialog with an add-on control of type T.</summary>
        bool? ShowSaveFileDialog<T>(string filter, string title, string okCaption, out string fileName)
            where T : System.Windows.Controls.ContentControl, IWindowExt, new();

        /// <summary>Folder picker; true only when a folder was chosen.</summary>
        bool? ShowLoadDirDialog(out string fileName);

        /// <summary>Folder picker; true only when a folder was chosen.</summary>
        bool? ShowSaveDirDialog(out string fileName);
    }
}
