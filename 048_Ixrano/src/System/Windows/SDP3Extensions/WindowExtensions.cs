/*
 * Closes a window after setting its CanClose behaviour flag to true; a null window is ignored.
 */
using System.Windows;

namespace System.Windows.SDP3Extensions
{
    public static class WindowExtensions
    {
        public static void ForceClose(this Window w)
        {
            if (w == null)
                return;

            WindowBehaviours.SetCanClose(w, true);
            w.Close();
        }
    }
}
