/*
 * Prints or saves a WPF element as a series of pages. The print path lets the user pick a printer
 * in the print dialog and sizes pages to that printer's printable area. It then streams the
 * element through VisualDocumentPaginator into an XPS writer for that queue. The save path asks
 * for a target file, stores its folder in the shared PrintModelWrapper, and picks a local print
 * queue by a name fragment. It then activates a temporary copied profile whose save options point
 * at the chosen file, prints through that queue, restores the previously active profile and
 * deletes the copy.
 */
using System;
using System.IO;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Xps;
using Interop.novapiLib;
using Microsoft.Win32;
using Ixrano.Sdp.Print.User;

namespace Ixrano.Sdp.PrintUI
{
    public class PrintSaveFrameworkElement
    {
        internal const string PRINTER_NAME = @"novaPDF for SDK v7";
        internal const string PROFILE_NAME = @"MIROTO settings";
        internal const int PROFILE_IS_PUBLIC = 0;

        public static void PrintFrameworkElement(FrameworkElement frameworkElement)
        {
            var printDialog = new PrintDialog();
            // ShowDialog returns a nullable bool, so both cancel (false) and close without a
            // choice (null) end here without printing.
            if (printDialog.ShowDialog() != true)
            {
                return;
            }
            var pageSize = new Size(printDialog.PrintableAreaWidth, printDialog.PrintableAreaHeight);
            // The paginator subtracts twice this margin from the page size, so an 816 by 1056
            // printable area leaves a 720 by 960 content area.
            var paginator = new VisualDocumentPaginator(
                frameworkElement, 
                pageSize, 
                new Size(48, 48));
            var writer = PrintQueue.CreateXpsDocumentWriter(printDialog.PrintQueue);
            writer.Write(paginator);
        }

        public static void SaveFrameworkElement(string name, FrameworkElement frameworkElement)
        {
            var printModelWrapper = PrintModelWrapper.Instance();
            string fileTime = DateTime.Now.ToString(@"yyyy-MM-dd HHmmss");
            string initialDirectory = printModelWrapper.SaveFilePath;

            // The suggested name is the given name, a space, the timestamp and ".pdf", so repeated
            // saves of the same element suggest different names.
            var saveFileDialog = new SaveFileDialog
                {
                    InitialDirectory = initialDirectory,
                    FileName = name + @" " + fileTime + ".pdf",
                    Filter = @"*.pdf|*.pdf|All Files|*.*",
                    RestoreDirectory = true
                };

            var result = saveFileDialog.ShowDialog(System.Windows.Application.Current.MainWindow);
            if (result != true)
            {
                return;
            }
            string filename = saveFileDialog.FileName;
            // Storing the chosen folder makes the next save dialog open there.
            printModelWrapper.SaveFilePath = Path.GetDirectoryName(filename);
            // Any existing file at the chosen path is removed before the printer writes the new
            // one.
            File.Delete(filename);

            var printServer = new LocalPrintServer();
            var printQueues = printServer.GetPrintQueues();

            // The first local queue whose name contains the fragment is used. With none, the
            // method returns quietly, after the folder has been stored and any old file deleted.
            var pq = printQueues.FirstOrDefault(queue => queue.Name.Contains(@"novaPDF"));
            if (pq == null)
                return;

            var novaPdfOptions = new NovaPdfOptions();
            novaPdfOptions.Initialize(PRINTER_NAME, @"", "", "");
            // The profile changes below sit between StartUpdateProfiles and EndUpdateProfiles. The
            // active profile is read first so it can be restored after printing.
            novaPdfOptions.StartUpdateProfiles();

            string oldProfileName;
            int oldIsPublic;
            novaPdfOptions.GetActiveProfile(out oldProfileName, out oldIsPublic);

            try
            {
                // A COMException from the copy is ignored, and the code goes on to activate and
                // configure the profile by this name either way.
                novaPdfOptions.CopyProfile(oldProfileName, PROFILE_NAME, PROFILE_IS_PUBLIC);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
            }

            novaPdfOptions.SetActiveProfile(PROFILE_NAME, PROFILE_IS_PUBLIC);
            AddSaveOptions(novaPdfOptions, PROFILE_NAME, PROFILE_IS_PUBLIC, filename);
            
            novaPdfOptions.EndUpdateProfiles();

            // Here the page size comes from the queue's own print ticket media size, since no
            // print dialog is shown on this path.
            var pageSize = new Size(
                pq.UserPrintTicket.PageMediaSize.Width.Value, 
                pq.UserPrintTicket.PageMediaSize.Height.Value);

            var paginator = new VisualDocumentPaginator(frameworkElement, pageSize, new Size(48, 48));
            var writer = PrintQueue.CreateXpsDocumentWriter(pq);
            writer.Write(paginator);

            // This runs after Write returns. It puts the earlier profile back and removes the
            // temporary one.
            novaPdfOptions.SetActiveProfile(oldProfileName, oldIsPublic);
            novaPdfOptions.DeleteProfile(PROFILE_NAME, PROFILE_IS_PUBLIC);
            
            try
            {
                GC.Collect();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes save settings into the named profile: no save prompt, the folder set to the
        /// target's directory and the file set to the target's name. SaveFrameworkElement calls it
        /// between StartUpdateProfiles and EndUpdateProfiles.
        /// </summary>
        public static void AddSaveOptions(INovaPdfOptions pNova, string p_strProfileName, int p_bIsPublic, string filePath)
        {

            pNova.SetOptionLong2("Save Loca=", 1, p_strProfileName, p_bIsPublic);         
            pNova.SetOptionLong2("Prompt Save Dialog", 0, p_strProfileName, p_bIsPublic);
            pNova.SetOptionLong2("Save Use Advanced Dialog", 1, p_strProfileName, p_bIsPublic);
            pNova.SetOptionLong2("Save Use Folder Ask", 3, p_strProfileName, p_bIsPublic);
            pNova.SetOptionString2("Save Use Folder Ask", @"C:\temp", p_strProfileName, p_bIsPublic);
            pNova.SetOptionString2("Save File Ask", @"[N]", p_strProfileName, p_bIsPublic);
            pNova.SetOptionLong2("Save Allow Change Folder", 1, p_strProfileName, p_bIsPublic);

            // FileInfo splits the path: for a path ending in a folder and then Report.pdf,
            // DirectoryName is that folder and Name is "Report.pdf" including the extension.
            var fi = new System.IO.FileInfo(filePath);
            string dirpath = fi.DirectoryName;

            pNova.SetOptionString2("Save Folder", dirpath, p_strProfileName, p_bIsPublic);
             
          
            pNova.SetOptionString2("Save Net User Name", "", p_strProfileName, p_bIsPublic);
            pNova.SetOptionEncString2("Save Net Password", "", p_strProfileName, p_bIsPublic);
            pNova.SetOptionString2("Save File", fi.Name, p_strProfileName, p_bIsPublic);
            pNova.SetOptionLong2("File Conflict Strategy", 1, p_strProfileName, p_bIsPublic);
            pNova.SetOptionEncString2("Save File Password", "", p_strProfileName, p_bIsPublic);
        }

    }
}
