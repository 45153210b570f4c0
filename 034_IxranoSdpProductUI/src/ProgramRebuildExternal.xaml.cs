using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.SDP3Extensions;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.UserFramework.UI;
using Ixrano.Sdp.Product.User;
using System.Windows.Input;

namespace Ixrano.Sdp.Product.UI
{
    public partial class ProgramRebuildExternal : UserControl, IView
    {
        /// <summary>
        /// Localised option captions; they are also the keys that the selection, click and
        /// double-click handlers compare against, so two equal captions would always resolve to the
        /// first branch.
        /// </summary>
        String GETSOPS;
        String SAVESOPS;
        String OPENSOPS;

        /// <summary>
        /// Stays null if the wrapper is not a ProgramRebuildModelWrapper; every handler below
        /// dereferences it.
        /// </summary>
        ProgramRebuildModelWrapper _wrapper;

        public ProgramRebuildExternal()
        {
            InitializeComponent();
        }

        #region IView Members

        /// <summary>
        /// Initialize View Layout and controls
        /// </summary>
        /// <param name="wrapper">Model wrapper associated with the view</param>
        public void Initialize(IModelWrapper wrapper)
        {
            _wrapper = wrapper as ProgramRebuildModelWrapper;
        }

        public void ModelLoaded()
        {
            // Captions are read here rather than in the constructor, so the comparisons only work
            // after ModelLoaded has run.
            GETSOPS = ProductUIResources.GetResourceText("GetSOPS");
            SAVESOPS = ProductUIResources.GetResourceText("SaveSOPS");
            OPENSOPS = ProductUIResources.GetResourceText("OpenSOPS");

            // Add items to list view
            List<String> externalRebuildList = new List<String>();
            externalRebuildList.Add(GETSOPS);
            externalRebuildList.Add(SAVESOPS);
            externalRebuildList.Add(OPENSOPS);
            // Items must be empty before ItemsSource is set, otherwise WPF throws because the
            // control is already in direct item mode.
            _ExternalRebuildList.Items.Clear();
            _ExternalRebuildList.ItemsSource = externalRebuildList;

            // update SOPS version
            _SOPSVersionNoLabel.Text = _SOPSVersionNoLabel.Text + " " + _wrapper.SopsName;

            // Set the first item selected by default
            if (_ExternalRebuildList.Items.Count > 0)
            {
                // Selecting index 0 raises SelectionChanged, so the info for the first option is
                // shown without any user action.
                _ExternalRebuildList.SelectedIndex = 0;
            }
        }

        public void ViewClosing()
        {
        }

        #endregion

        #region EventHandlers

        /// <summary>
        /// Method which handles selection change events, so that related 
        /// program rebuild information gets displayed in the document viewer.
        /// </summary>
        /// <param name="sender">contains the list whose selected item is shown</param>
        /// <param name="e">contains the event info - which is not used here</param>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListView list = sender as ListView;
            String strParsedHtml = "";

            if (list != null)
            {
                if (list.SelectedItem != null)
                {
                    // Get Information related to the selected option
                    if (list.SelectedItem.ToString() == GETSOPS)
                    {
                        strParsedHtml = ProductUIResources.GetResourceText("GetSOPSInfo");
                    }
                    else if (list.SelectedItem.ToString() == SAVESOPS)
                    {
                        strParsedHtml = ProductUIResources.GetResourceText("SaveSOPSInfo");
                    }
                    else if (list.SelectedItem.ToString() == OPENSOPS)
                    {
                        strParsedHtml = ProductUIResources.GetResourceText("OpenSOPSInfo");
                    }
                }
            }

            // The remaining texts are appended even when nothing is selected, so the viewer always
            // shows at least this part.
            strParsedHtml += _wrapper.RemainingPurpose;
            strParsedHtml += _wrapper.RemainingExplanation;
            strParsedHtml += _wrapper.RemainingProcedure;
            ControlExtensions.TryParseHTML(_webBrowser, strParsedHtml, false);
        }


        /// <summary>
        /// Method which handles the Perform SOPS Rebuild Action related to the
        /// seleceted Rebuild option.
        /// </summary>
        /// <param name="sender">contains the Perform SOPS Rebuild button instance which got clicked</param>
        /// <param name="e">contains the event related info - which is not used here</param>
        private void PerformRebuildButton_Click(object sender, RoutedEventArgs e)
        {
            // Uses the list field rather than sender, because here the sender is the button, not
            // the list.
            ListView rebuildList = _ExternalRebuildList;

            if (rebuildList != null)
            {
                if (rebuildList.SelectedItem != null)
                {

                    if (rebuildList.SelectedItem.ToString() == GETSOPS)
                    {
                        _wrapper.GetSops();
                    }
                    else if (rebuildList.SelectedItem.ToString() == SAVESOPS)
                    {
                        SaveSops();
                    }
                    else if (rebuildList.SelectedItem.ToString() == OPENSOPS)
                    {
                        OpenSops();
                    }
                }
            }
        }

        /// <summary>
        /// Method which handles double click event on the SOPS Rebuild options.
        /// </summary>
        /// <param name="sender">contains the list item instance which is double clicked</param>
        /// <param name="e">mouse event</param>
        private void OnDoubleClicked(object sender, MouseButtonEventArgs e)
        {
            // Same dispatch as the button click; keep the two in step when adding options.
            ListView rebuildList = sender as ListView;

            if (rebuildList != null)
            {
                if (rebuildList.SelectedItem != null)
                {

                    if (rebuildList.SelectedItem.ToString() == GETSOPS)
                    {
                        _wrapper.GetSops();
                    }
                    else if (rebuildList.SelectedItem.ToString() == SAVESOPS)
                    {
                        SaveSops();
                    }
                    else if (rebuildList.SelectedItem.ToString() == OPENSOPS)
                    {
                        OpenSops();
                    }
                }
            }
        }

        /// <summary>
        /// Method which handles the OPEN SOPS REBUILD, by checking if the User has selected
        /// the correct SOPS to perform rebuild
        /// </summary>
        private void OpenSops()
        {
            if (ShowOpenSopsDialog())
            {
                {
                    // Refuses a file whose rebuild version is lower than the latest one, e.g.
                    // opened 3 against latest 4; an equal or higher version goes on to the
                    // confirmation step.
                    if (_wrapper.GetOpenedSopsRebuildVersion() < _wrapper.GetLatestRebuildVersion())
                    {
                        string errText = ProductUIResources.GetResourceText("VerifyVerFailedMsg");
                        string errHeader = ProductUIResources.GetResourceText("VerifyVerFailedHeader");

                        ExtendedMessageBox errDialog = new ExtendedMessageBox();
                        errDialog.Show(errText, errHeader, ExtendedMessageBoxButton.OK, ExtendedMessageBoxImage.Error);
                    }
                    else
                    {
                        if (ShowConfirmRebuildDialog())
                        {
                            _wrapper.OpenSops();
                        }
                    }                    
                }                
            }
        }

        /// <summary>
        /// Method which displays the Open SOPS dialog - so that corresponding SOPS file
        /// gets selected by the use to perform SOPS Rebuild
        /// </summary>
        private bool ShowOpenSopsDialog()
        {
            string allFilesFilterName = ProductUIResources.GetResourceText("AllFilesName");
            string vinNo = _wrapper.GetVinNo();
            string chassiNo = SopsUtility.GetId();
            int rebuildVersion = _wrapper.GetLatestRebuildVersion();

            // A downloaded file takes precedence and skips the file dialog altogether.
            string downloadedSOPSFilePath = _wrapper.GetDownloadedSOPSFilePath();
            string openSOPSFile = _wrapper.SopsFilePath;

            // check if a downloaded SOP is available
            if (String.IsNullOrEmpty(downloadedSOPSFilePath))
            {                
                // Here the value is only the start folder for the dialog; if the user cancels, it
                // is still tested below as if it were a chosen file.
                openSOPSFile = SopsUtility.GetSopsFilePath();

                // Create filter expression so that system filters the related SOP files
                string sopsFileFilter = "SOPS (*.imp.sops)|*.imp.sops";

                sopsFileFilter = sopsFileFilter + "|" + allFilesFilterName + " (*.*)|*.*";

                Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
                openFileDialog.Filter = sopsFileFilter;
                openFileDialog.InitialDirectory = openSOPSFile;
                // Makes the dialog put back the process working directory it changed while
                // browsing.
                openFileDialog.RestoreDirectory = true;

                string dialogHeader = ProductUIResources.GetResourceText("OpenSOPS");

                if (!String.IsNullOrEmpty(dialogHeader))
                {
                    openFileDialog.Title = dialogHeader;
                }

                bool? result = openFileDialog.ShowDialog(System.Windows.Application.Current.MainWindow);

                // The cast is safe because ShowDialog with an owner returns true or false, never
                // null.
                if ((bool)result)
                {
                    openSOPSFile = openFileDialog.FileName;                    
                }
            }
            else
            {
                // use the downaloaded SOP file instead of asking the
                // user to select it
                openSOPSFile = downloadedSOPSFilePath;
            }            
            
            // If some SOPS file has been selected - consider that as to be processed
            if (!String.IsNullOrEmpty(openSOPSFile))
            {
                System.IO.FileInfo openedSOPSFileInfo = new System.IO.FileInfo(openSOPSFile);

                // Check if files is available and open SOP file was successful
                if (openedSOPSFileInfo.Exists && _wrapper.GetSopsFromFile(openSOPSFile))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Method which displays the Confirm Rebuild dialog, so that user can select ok after
        /// selecting the proper SOPS file for rebuild.
        /// </summary>
        private bool ShowConfirmRebuildDialog()
        {
            int currentRebuildVersion = _wrapper.GetOpenedSopsRebuildVersion();
            int latestRebuildVersion = _wrapper.GetLatestRebuildVersion();
            string physicalChassiNo = _wrapper.GetChassiNo();
            string openedChassiNo = _wrapper.GetOpenedSopsChassiNo();

            string newSopsText = ProductUIResources.GetResourceText("NewSOPSText");
            string currentSopsText = ProductUIResources.GetResourceText("CurrentSOPSText");
            string versionNoText = ProductUIResources.GetResourceText("VersionNoText");
            string confirmRebuildMsg = ProductUIResources.GetResourceText("RebuildProductConfirmMsg");

            string okButtonText = ProductUIResources.GetResourceText("OKButtonText");
            string cancelButtonText = ProductUIResources.GetResourceText("CancelButtonText");
            string headerText = ProductUIResources.GetResourceText("PerformRebuildDialogHeader");
            string confirmRebuildQuestion = ProductUIResources.GetResourceText("RebuildConfirmQuestion");

            // Shows each version as chassis number, a dot and the rebuild version, for example
            // "ABC.3" for the opened file next to "ABC.4" for the vehicle.
            string rebuildConfirmMsg = newSopsText + Environment.NewLine +
                versionNoText + " " + openedChassiNo + "." + currentRebuildVersion + Environment.NewLine + currentSopsText + Environment.NewLine +
                versionNoText + " " + physicalChassiNo + "." + latestRebuildVersion + Environment.NewLine +
                confirmRebuildMsg + Environment.NewLine + confirmRebuildQuestion;

            ExtendedMessageBox msgDialog = new ExtendedMessageBox();
            ExtendedMessageBoxResult result = msgDialog.Show(rebuildConfirmMsg, headerText, okButtonText, cancelButtonText, ExtendedMessageBoxImage.Information);

            // Anything other than OK, such as closing the box, counts as cancel.
            if (result == ExtendedMessageBoxResult.OK)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Method which handles the SAVE SOPS operation
        /// </summary>
        private void SaveSops()
        {
            // The SaveSOPS caption is passed on, presumably for use as the save dialog title.
            SopsUtility.SaveSops(ProductUIResources.GetResourceText("SaveSOPS"));
        }

        #endregion
    }
}
