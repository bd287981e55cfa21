/*
 * Declares two Win32 imports: GlobalAddAtom from kernel32 and SetPropW from user32. SetPropW stays
 * private behind SetProp, which takes and returns uint values instead of IntPtr.
 */
using System;
using System.Runtime.InteropServices;

namespace VnaApplication
{
    internal static class NativeMethods
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern ushort GlobalAddAtom(string lpString);

        [DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "SetPropW")]
        private static extern int SetPropW(IntPtr hWnd, string lpString, IntPtr hData);

        /// <returns>non-zero when the property was set</returns>
        public static uint SetProp(IntPtr hWnd, string lpString, uint hData)
        {
            // The uint is widened to a pointer-sized handle, and the int result is cast to uint,
            // so a non-zero result stays non-zero.
            return (uint)SetPropW(hWnd, lpString, (IntPtr)hData);
        }
    }
}
