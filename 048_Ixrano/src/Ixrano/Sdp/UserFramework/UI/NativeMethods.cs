/*
 * Declares Win32 window-field offsets and window-style bit flags. It also wraps the user32
 * SetWindowLong and SetWindowLongPtr entry points behind one SetWindowLongPtr method, which picks
 * the entry point by process bitness. WindowFieldOffset and WindowStyle are long-typed enums, so
 * callers cast them to int or IntPtr before passing them as nIndex or dwNewLong.
 */
using System;
using System.Runtime.InteropServices;

namespace Ixrano.Sdp.UserFramework.UI
{
    public static class NativeMethods
    {
        #region Constants for GetWindowLong()

        /// <summary>
        /// Negative indexes select system fields of the window rather than extra bytes reserved by
        /// the window class.
        /// </summary>
        public enum WindowFieldOffset : long
        {
            GWL_WNDPROC = -4,
            GWL_HINSTANCE = -6,
            GWL_HWNDPARENT = -8,
            GWL_STYLE = -16,
            GWL_EXSTYLE = -20,
            GWL_USERDATA = -21,
            GWL_ID = -12
        }
        public enum WindowStyle : long
        {
            WS_OVERLAPPED = 0x00000000,
            WS_POPUP = 0x80000000,
            WS_CHILD = 0x40000000,
            WS_MINIMIZE = 0x20000000,
            WS_VISIBLE = 0x10000000,
            WS_DISABLED = 0x08000000,
            WS_CLIPSIBINGS = 0x04000000,
            WS_CLIPCHILDREN = 0x02000000,
            WS_MAXIMIZE = 0x01000000,
            WS_CAPTION = 0x00C00000,
            WS_BORDER = 0x00800000,
            WS_DLGFRAME = 0x00400000,
            WS_VSCROLL = 0x00200000,
            WS_HSCROLL = 0x00100000,
            WS_SYSMENU = 0x00080000,
            WS_THICKFRAME = 0x00040000,
            WS_GROUP = 0x00020000,
            WS_TABSTOP = 0x00010000,
            /// <summary>
            /// WS_MINIMIZEBOX shares 0x00020000 with WS_GROUP, and WS_MAXIMIZEBOX shares 0x00010000
            /// with WS_TABSTOP, so a style value alone cannot tell these pairs apart.
            /// </summary>
            WS_MINIMIZEBOX = 0x00020000,
            WS_MAXIMIZEBOX = 0x00010000,

            /// <summary>
            /// Combines to 0x00CF0000, which is 0xC00000 | 0x80000 | 0x40000 | 0x20000 | 0x10000;
            /// WS_OVERLAPPED adds no bits.
            /// </summary>
            WS_OVERLAPPEDWINDOW = (WS_OVERLAPPED |
                WS_CAPTION |
                WS_SYSMENU |
                WS_THICKFRAME |
                WS_MINIMIZEBOX |
                WS_MAXIMIZEBOX),
            /// <summary>
            /// Combines to 0x80880000, the popup bit plus border and system menu.
            /// </summary>
            WS_POPUPWINDOW = (WS_POPUP |
                WS_BORDER |
                WS_SYSMENU),
            WS_CHILDWINDOW = (WS_CHILD),
            WS_TILED = WS_OVERLAPPED,
            WS_ICONIC = WS_MINIMIZE,
            WS_SIZEBOX = WS_THICKFRAME,
            WS_TILEDWINDOW = WS_OVERLAPPEDWINDOW
        }

        #endregion

        #region Interop declarations

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private extern static int SetWindowLong32(HandleRef hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr")]
        private extern static IntPtr SetWindowLongPtr64(HandleRef hWnd, int nIndex, IntPtr dwNewLong);

        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        public extern static IntPtr GetWindowLongPtr(IntPtr hWnd, int nIndex);

        #endregion

        #region Setting window

        // This simple method will allow you to use both 32-bit and 64-bit windows.
        public static IntPtr SetWindowLongPtr(HandleRef hWnd, int nIndex, IntPtr dwNewLong)
        {
            // IntPtr.Size is 8 in a 64-bit process, which calls SetWindowLongPtr. In a 32-bit
            // process the pointer fits in an int, so the call goes through SetWindowLong and its
            // int result is widened back to IntPtr.
            if (IntPtr.Size == 8)
                return SetWindowLongPtr64(hWnd, nIndex, dwNewLong);
            else
                return new IntPtr(SetWindowLong32(hWnd, nIndex, dwNewLong.ToInt32()));
        }

        #endregion
    }
}
