/*
 * Opens modal windows chosen by view-model type and shows file and folder pickers that return the
 * chosen path through an out parameter. ShowWindow looks up the view model's runtime type in
 * Window2VmRegistrator.VM2Wnd, creates that window, sets the view model as its DataContext and
 * blocks in ShowDialog until the window closes. Only one window is tracked at a time. Its view
 * model and its Closing and Closed subscribers are cleared when it closes, so subscribers attach
 * before ShowWindow and last for one window only.
 */
using System;
using System.ComponentModel;
using System.Windows;
using VnaApplication.Services.ViewServices;
using VnaApplication.Services.View.Interfaces;
using Microsoft.WindowsAPICodePack.Dialogs;
using WpfCustomFileDialog;

namespace VnaApplication.Services.View.Services
{
    /// <summary>
    /// Bu serviste View tarafından istenilen
    /// işlemleri gerçekleştirecek sınıflar bulunur.
    /// 
    /// Örneğin:
    ///     Bir pencereyi açmak.
    ///     Bir pencereyi kapatmak.
    /// </summary>
    public class WindowService : IWindowService
    {
        /// <summary>
        /// Set only while Closing subscribers run, so a subscriber that calls CloseCurrentWindow
        /// does not start a second Close on the window that is already closing.
        /// </summary>
        private bool _IsWindowClosing = false;
        /// <summary>
        /// ViewModel Model kodlarının yer aldığı yerdir.
        /// </summary>
        private object _viewModel = null;
        /// <summary>
        /// Şu anda geçerli olan pencere.
        /// </summary>
        public Window CurrentWin { get; private set; }

        /// <summary>
        /// Şu anda geçerli olan pencere açıksa true döner.
        /// </summary>
        public bool IsWindowOpend
        {
            get { return CurrentWin?.IsVisible ?? false; }
        }

        /// <summary>
        /// Şu anda geçerli olan pencere kapatılınca tetiklenen olay.
        /// </summary>
        public event EventHandler Closed;

        /// <summary>
        /// Şu anda geçerli olan pencere kapatılmaya çalışılınca tetiklenen olay.
        /// </summary>
        public event CancelEventHandler Closing;

        /// <summary>
        /// Şu anda geçerli olan pencereyi kapatır. Event leride temizlenir.
        /// </summary>
        public void CloseCurrentWindow()
        {
            // Does nothing when called from inside the Closing event or when no window is tracked.
            if (!_IsWindowClosing)
                if (CurrentWin != null)
                {
                    CurrentWin.Close();
                }
        }

        static object _windowLock = new object();

        public void ShowWindow(object viewModel)
        {
            // Closes any window still tracked before opening the next, so CurrentWin holds only
            // one window.
            CloseCurrentWindow();
            // The lookup uses the exact runtime type, so a derived view model needs its own entry.
            // An unregistered type shows nothing, and viewModel must not be null.
            if (Window2VmRegistrator.VM2Wnd.TryGetValue(viewModel.GetType(), out Type waniWindow))
            {
                _viewModel = viewModel;
                // The registered window type needs a public parameterless constructor for
                // Activator.CreateInstance.
                CurrentWin = Activator.CreateInstance(waniWindow) as Window;

                CurrentWin.Closing += (sender, e) =>
                {
                    _IsWindowClosing = true;
                    Closing?.Invoke(sender, e);
                    _IsWindowClosing = false;
                };

                // Raises Closed first, then resets all state, including the event subscribers, so
                // the next ShowWindow starts empty.
                CurrentWin.Closed += (sender, e) =>
                {
                    Closed?.Invoke(sender, e);

                    _IsWindowClosing = false;
                    CurrentWin = null;
                    _viewModel = null;
                    Closing = null;
                    Closed = null;
                };

                CurrentWin.DataContext = viewModel;
                CurrentWin.Owner = System.Windows.Application.Current.MainWindow;
                // ShowDialog blocks until the window closes, and by then the Closed handler above
                // has already cleared CurrentWin.
                CurrentWin.ShowDialog();
            }
        }

        /// <summary>
        /// Şu anda gösterilen penceredeki VM class'ını döndürür.
        /// </summary>
        /// <returns></returns>
        public object GetCurrrentWindowViewModel()
        {
            return _viewModel;
        }

        public bool? ShowLoadFileDialog(string filter, out string fileName)
        {
            var dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Filter = filter;

            var res = dlg.ShowDialog();
            // FileName is copied whatever the result, so callers check the returned value before
            // using it.
            fileName = dlg.FileName;
            return res;
        }

        public bool? ShowSaveFileDialog(string filter, out string fileName)
        {
            var dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Filter = filter;
            

            var res = dlg.ShowDialog();
            fileName = dlg.FileName;
            return res;
        }

        public bool? ShowSaveFileDialog<T>(string filter, string title, string okCaption, out string fileName)
            where T : System.Windows.Controls.ContentControl, IWindowExt, new()
        {
            var dlg = new SaveFileDialog<T>();
            dlg.Filter = filter;
            dlg.Title = title;
            dlg.FileDlgStartLocation = AddonWindowLocation.Bottom;
            dlg.FileDlgDefaultViewMode = NativeMethods.FolderViewMode.Title;
            dlg.FileDlgOkCaption = okCaption;
            var res = dlg.ShowDialog();
            fileName = dlg.FileName;
            return res;
        }

        public bool? ShowLoadDirDialog(out string fileName)
        {
            // SelectFolder returns a plain bool, so the folder methods never return null, unlike
            // the file dialogs.
            var res = SelectFolder(out string folderName);
            fileName = folderName;
            return res;
        }

        public bool? ShowSaveDirDialog(out string fileName)
        {
            var res = SelectFolder(out string folderName);
            fileName = folderName;
            return res;
        }

        private bool SelectFolder(out string fileName)
        {
            var dialog = new CommonOpenFileDialog();
            dialog.IsFolderPicker = true;
            var result = dialog.ShowDialog();

            if (result == CommonFileDialogResult.Ok)
            {
                fileName = dialog.FileName;
                return true;
            }
            // A cancelled or dismissed picker gives an empty path and false.
            fileName = "";
            return false;
        }
    }
}
