using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Ixrano.Sdp.UserFramework.UI
{
    /// <summary>
    /// Window helpers on top of the user32 calls in NativeMethods.
    /// </summary>
    public static class WindowHelper
    {
        /// <summary>
        /// Gets the size in pixels of the monitor that shows the given window (the primary monitor without a window).
        /// </summary>
        public static Size GetScreenResolutionOfCurrentMonitor(Window window)
        {
            System.Windows.Forms.Screen screen = window != null
                ? System.Windows.Forms.Screen.FromHandle(new WindowInteropHelper(window).Handle)
                : System.Windows.Forms.Screen.PrimaryScreen;
            return new Size(screen.Bounds.Width, screen.Bounds.Height);
        }

        /// <summary>
        /// Shows the system menu with the close button again.
        /// </summary>
        public static void EnableClose(Window window)
        {
            SetSystemMenu(window, true);
        }

        /// <summary>
        /// Hides the system menu with the close button.
        /// </summary>
        public static void DisableClose(Window window)
        {
            SetSystemMenu(window, false);
        }

        /// <summary>
        /// Removes the system menu (icon, close button) from the title bar.
        /// </summary>
        public static void RemoveSystemMenu(Window window)
        {
            SetSystemMenu(window, false);
        }

        private static void SetSystemMenu(Window window, bool visible)
        {
            if (window == null)
            {
                return;
            }

            IntPtr handle = new WindowInteropHelper(window).Handle;
            if (handle == IntPtr.Zero)
            {
                // Not shown yet: apply once the window handle exists.
                window.SourceInitialized += (s, e) => SetSystemMenu(window, visible);
                return;
            }

            long style = NativeMethods.GetWindowLongPtr(handle, (int)NativeMethods.WindowFieldOffset.GWL_STYLE).ToInt64();
            style = visible ? style | (long)NativeMethods.WindowStyle.WS_SYSMENU : style & ~(long)NativeMethods.WindowStyle.WS_SYSMENU;
            NativeMethods.SetWindowLongPtr(new HandleRef(window, handle), (int)NativeMethods.WindowFieldOffset.GWL_STYLE, new IntPtr(style));
        }
    }
}
