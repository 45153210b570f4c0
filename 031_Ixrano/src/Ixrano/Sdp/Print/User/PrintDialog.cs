/*
 * Shows a save-file dialog owned by the WPF main window and returns the chosen path, or an empty
 * string when the user cancels. SaveFileName stores its arguments in static fields because the
 * parameterless Perform delegate cannot carry them. It then runs ShowDialog directly on the UI
 * thread, or marshals it there through the application dispatcher.
 */
using System;
using System.Windows;
using Microsoft.Win32;
using System.Windows.Threading;

namespace Ixrano.Sdp.Print.User
{
    class PrintDialog
    {
        private delegate string Perform();
        /// <summary>
        /// These fields are shared by every call, and each SaveFileName call overwrites the values
        /// left by the one before.
        /// </summary>
        private static string _workingDirectory = String.Empty;
        private static string _fileName = String.Empty;
        private static string _filter = String.Empty;

        public static string SaveFileName(string filePath, string filename, string filter)
        {
            _workingDirectory = filePath;
            _fileName = filename;
            _filter = filter;

            System.Windows.Application app = System.Windows.Application.Current;

            if (!app.CheckAccess())
            {
                // Invoke blocks this thread until ShowDialog has returned on the UI thread, then
                // hands back its string as an object.
                return (string)app.Dispatcher.Invoke(DispatcherPriority.Normal, new Perform(ShowDialog));
            }
            else
            {
                return ShowDialog();
            }
        }

        private static string ShowDialog()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            
            saveFileDialog.Filter = _filter;
            saveFileDialog.InitialDirectory = _workingDirectory;
            saveFileDialog.FileName = _fileName;
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.AddExtension = true;

            System.Windows.Application app = System.Windows.Application.Current;

            // ShowDialog returns a nullable bool, and a cancelled dialog gives false, which leads
            // to the empty string below.
            if ((bool)saveFileDialog.ShowDialog(app.MainWindow))
            {
                return saveFileDialog.FileName;
            }
            else
            {
                return String.Empty;
            }
        }
    }
}
