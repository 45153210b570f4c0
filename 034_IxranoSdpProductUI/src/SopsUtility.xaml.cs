/*
 * Saves the product's SOPS data to a file the user picks, started from the Save SOPS menu item or
 * a product snapshot event. The wrapper sits in a static field set by Initialize, so the static
 * helpers act on the most recently initialized view and return early or empty before one exists.
 * SaveSops builds a default name from the id and latest rebuild version, opens a save dialog in a
 * per-VIN folder, and hands the chosen path to the wrapper.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;

using Microsoft.Win32;

using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.LogHandler;

using Ixrano.Sdp.Product.User;

using Ixrano.Sdp.UserFramework;

using Ixrano.Sdp.UserFramework.UI;





namespace Ixrano.Sdp.Product.UI
{
    /// <summary>
    /// Interaction logic for SopsUtility.xaml
    /// </summary>
    public partial class SopsUtility : UserControl, IView
    {
        static SopsUtilityModelWrapper _wrapper;
        
        public SopsUtility()
        {
            MenuEvents.MenuItems["MainMenuFileSaveSops"].Clicked += new System.EventHandler<System.EventArgs>(MainMenu_MainMenuFileSaveSops);
            Ixrano.Sdp.EventBroker.EventManager.Event<EventArgs>("Job.ProductSnapshot").Activated += MainMenu_MainMenuFileSaveSops;
        }

        #region IView Members

        public void Initialize(IModelWrapper wrapper)
        {
            _wrapper = wrapper as SopsUtilityModelWrapper;            
        }

        public void ViewClosing()
        {
            MenuEvents.MenuItems["MainMenuFileSaveSops"].Clicked -= new System.EventHandler<EventArgs>(MainMenu_MainMenuFileSaveSops);
            Ixrano.Sdp.EventBroker.EventManager.Event<EventArgs>("Job.ProductSnapshot").Activated -= MainMenu_MainMenuFileSaveSops;
        }

        public void ModelLoaded()
        {
        }

        #endregion

        public static void SaveSops(string headerText)
        {
            if (_wrapper == null)
            {
                return;
            }

            string okMsg = ProductUIResources.GetResourceText("OKButtonText");            
            string header = headerText;

            try
            {
                string allFilesName = ProductUIResources.GetResourceText("AllFilesName");
                string sopsId = GetId();
                if (string.IsNullOrEmpty(sopsId))
                {
                    // With no chassis or VIN number, a time stamp is used as the id, formatted
                    // without colons so it stays valid in a file name.
                    sopsId = "NumberMissing " + System.DateTime.Now.ToString("yyyy-MM-dd HHmmss", new System.Globalization.CultureInfo("sv-SE", true));
                }


                int rebuildVersion = _wrapper.GetLatestRebuildVersion();
                string sopsPath = GetSopsFilePath();
                // For example, id ABC with rebuild version 3 gives ABC.3.exp.sops.
                string sopsFileName = sopsId + "." + rebuildVersion + ".exp.sops"; 

                string sopsFilter = "SOPS (*.exp.sops)|*.exp.sops";
                sopsFilter = sopsFilter + "|" + allFilesName + " (*.*)|*.*";

                System.Windows.Application current = System.Windows.Application.Current;

                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Title = header;
                saveFileDialog.InitialDirectory = sopsPath;
                saveFileDialog.FileName = sopsFileName;
                saveFileDialog.DefaultExt = ".exp.sops";
                saveFileDialog.Filter = sopsFilter;
                saveFileDialog.RestoreDirectory = true;
                saveFileDialog.OverwritePrompt = true;
                // With AddExtension off, a name typed without the extension is saved exactly as
                // typed.
                saveFileDialog.AddExtension = false;
                saveFileDialog.ValidateNames = true;

                bool result = saveFileDialog.ShowDialog(current.MainWindow).Value;
                if (result)
                {

                    FileInfo fileInfo = new FileInfo(saveFileDialog.FileName);
                    string fileName = fileInfo.FullName;
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        _wrapper.SaveSops(fileName);
                    }
                }
            }
            catch (Exception)
            {
                string text = ProductUIResources.GetResourceText("FileOperationFailedMsg");
                ExtendedMessageBox mbox = new ExtendedMessageBox();
                mbox.Show(text, header, okMsg, ExtendedMessageBoxImage.Warning);
            }
        }

        public static string GetId()
        {
            if (_wrapper == null)
                return string.Empty;            
            // According to Applikation 'the number' directory should have Chassie, Vin should be a fallback
            string chassiNo = _wrapper.GetChassiNo();
            // The chassis number is preferred; the VIN is used only when it is null or empty, and
            // the result may still be empty.
            string sopsId = chassiNo;
            if (string.IsNullOrEmpty(sopsId))
            {
                sopsId = _wrapper.GetVinNo();
            }

            return sopsId;
        }

        public static string GetSopsFilePath()
        {
            if (_wrapper == null)
                return string.Empty;
            string pathCommonApplicationData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            string path;

            string vinNo = _wrapper.GetVinNo();
            if (string.IsNullOrEmpty(vinNo))
            {
                vinNo = "NumberMissing";
            }

            // The folder is keyed by VIN, not by the chassis-first id used in the file name, and
            // sits under the common application data folder.
            path = string.Format(@"{0}\Ixrano\MIROTO\{1}\SOPS", pathCommonApplicationData, vinNo);

            if (!System.IO.Directory.Exists(path))
            {
                // Creating the folder when missing means merely asking for the path has a side
                // effect on disk.
                System.IO.Directory.CreateDirectory(path);
            }
            
            return path;
        }

        /// <summary>
        /// One static handler serves both the menu click and the snapshot event, so the removals in
        /// ViewClosing match the same method.
        /// </summary>
        private static void MainMenu_MainMenuFileSaveSops(object sender, EventArgs e)
        {
            SaveSops(ProductUIResources.GetResourceText("SaveSOPS"));
        }
    }
}
