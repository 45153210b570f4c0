namespace Ixrano.Sdp.ECU.UI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Threading;
    using Ixrano.Sdp.UserFramework.UI;

    /// <summary>
    /// This is the code for the FreezeFrame dialog which shows the List of freeze frame.
    /// </summary>
    public partial class FreezeFrame : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Stores the delegate.
        /// </summary>
        /// <param name="freezFrameInfo">Freez frame information for which data needs to be setup</param>
        private delegate void SetListViewItemSourceDelegate(FreezFrameInfo freezFrameInfo);
        #region Fields

        /// <summary>
        /// PropertyChanged event for event updation.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether is dialog active.
        /// </summary>
        /// <value>True, if dialog is Active and false otherwise</value>
        public static bool IsDialogActive { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the FreezeFrame Dialog class. 
        /// </summary>
        public FreezeFrame()
        {
            // The flag is set before InitializeComponent and is cleared only by the Closed
            // handler, so one shared value reports whether any instance is currently open.
            IsDialogActive = true;

            this.InitializeComponent();

            //// The main window is owner so that the dialog will pop-up at the 
            //// center of the main window
            this.Owner = System.Windows.Application.Current.MainWindow;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Show freeze frame information for selected measurement value of DTC
        /// </summary>
        /// <param name="freezFrameInfo">Freez frame information for which data needs to be displayed</param>
        public void Update(FreezFrameInfo freezFrameInfo)
        {
            // A null argument is ignored; no dialog and no message box appear.
            if (freezFrameInfo != null)
            {
                // if not running on the main thread 
                if (!this.listView.Dispatcher.CheckAccess())
                {
                    // Invoke blocks the calling thread until SetListViewItemSource returns. Since
                    // that method calls ShowDialog, the caller waits until the dialog is closed.
                    this.listView.Dispatcher.Invoke(DispatcherPriority.Normal, new SetListViewItemSourceDelegate(this.SetListViewItemSource), freezFrameInfo);
                }
                else    // if running on the main thread
                {
                    this.SetListViewItemSource(freezFrameInfo);
                }
            }
        }

        /// <summary>
        /// Show the message box when there is no freez frame to show.
        /// </summary>
        /// <param name="freezFrameInfo">Freez frame information for which data needs to be displayed</param>
        private void ShowNoFreezFrameMesssageBox(FreezFrameInfo freezFrameInfo)
        {
            string noFreezeFrameToShow = this.Resources["NoFreezeFrameToShow"].ToString();
            ExtendedMessageBox messageBox = new ExtendedMessageBox() { Owner = System.Windows.Application.Current.MainWindow };
            messageBox.Show(noFreezeFrameToShow, this.HeadLine(freezFrameInfo), ExtendedMessageBoxButton.OK, ExtendedMessageBoxImage.Information);
            // In this case the window is closed without ever being shown, and the Closed handler
            // still clears IsDialogActive.
            this.Close();
        }

        /// <summary>
        /// Stores the listview data source of dialog.
        /// </summary>
        /// <param name="freezFrameInfo">Freez frame information for which data needs to be displayed</param>
        private void SetListViewItemSource(FreezFrameInfo freezFrameInfo)
        {
            // With no values the list dialog is never opened; the user gets an information box
            // with the same headline as the title instead.
            if (freezFrameInfo.Dictionary.Values.Count > 0)
            {
                // The list binds directly to the dictionary's value collection, not to a copy.
                this.listView.ItemsSource = freezFrameInfo.Dictionary.Values;
                this.Title = this.HeadLine(freezFrameInfo);
                // This call is modal and does not return until the dialog is closed.
                this.ShowDialog();
            }
            else
            {
                this.ShowNoFreezFrameMesssageBox(freezFrameInfo);
            }
        }

        /// <summary>
        /// Update the Head line of Dialog.
        /// </summary>
        /// <param name="freezFrameInfo">Freez frame information for which data needs to be displayed</param>
        /// <returns> head line string for dialog </returns>
        private string HeadLine(FreezFrameInfo freezFrameInfo)
        {
            // The headline is the server name followed by the DTC identity, shown as hex or as ID
            // depending on ViewHex. The hex text is trimmed before it is formatted.
            if (freezFrameInfo.ViewHex)
            {
                return string.Format("{0} {1}", freezFrameInfo.DTC.ServerName, freezFrameInfo.DTC.IdentityAsHex.Trim());
            }
            else
            {
                return string.Format("{0} {1}", freezFrameInfo.DTC.ServerName, freezFrameInfo.DTC.ID);
            }
        }

        /// <summary>
        /// Notify the property change and update the binding property.
        /// </summary>
        /// <param name="info"> property which is updated and need to be notified.</param>
        private void NotifyPropertyChanged(string info)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// update the dialog active value when dialog is closed or the view is close
        /// </summary>
        /// <param name="sender"> dialog which is closed</param>
        /// <param name="e">event</param>
        private void _freezeFrameDialog_Closed(object sender, EventArgs e)
        {
            FreezeFrame.IsDialogActive = false;
        }
        #endregion
    }
}
