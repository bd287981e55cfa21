/*
 * Opens a help file through the shell and keeps the started process. Later calls either start it
 * again or raise its window to the top, depending on whether that process is still running.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;

namespace VnaApplication.Model
{
    [SuppressUnmanagedCodeSecurity]
    internal class ShowHelpHelper
    {
        private string _chmFilePath;
        private Process _chmProccess = null;

        public ShowHelpHelper(string CHMfileName)
        {
            _chmFilePath = CHMfileName;
        }

        public void ShowHelp()
        {
            // WaitForExit(0) returns immediately, true once the process has exited, so a new
            // launch happens when none was started or the last one closed.
            if (_chmProccess == null || _chmProccess.WaitForExit(0))
            {
                // The path is checked at each launch, not in the constructor.
                if (!File.Exists(_chmFilePath))
                    throw new FileNotFoundException(string.Format("Can't find help file at path = {0}", _chmFilePath));
                // Process.Start with a file path opens it through its shell association and can
                // return null when no new process starts, which makes the next call launch again.
                _chmProccess = Process.Start(_chmFilePath);
            }
            else
            {
                var mainWindowhwnd = _chmProccess.MainWindowHandle;
                // With HWND_TOP and the NOMOVE and NOSIZE flags, the zero coordinates and sizes
                // are ignored; only the window's z-order and visibility change.
                UnsafeNativeMethods.SetWindowPos(mainWindowhwnd, UnsafeNativeMethods.HWND_TOP, 0, 0, 0, 0,
                                                 UnsafeNativeMethods.SWP_NOMOVE | UnsafeNativeMethods.SWP_NOSIZE |
                                                 UnsafeNativeMethods.SWP_SHOWWINDOW);
            }
        }

        static class UnsafeNativeMethods
        {
            public const uint SWP_NOSIZE = 0x0001;
            public const uint SWP_NOMOVE = 0x0002;
            public const uint SWP_SHOWWINDOW = 0x0040;

            [DllImport("user32.dll", CharSet = CharSet.Auto)]
            public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

            public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
            public static readonly IntPtr HWND_TOP = new IntPtr(0);
        }
    }
}
