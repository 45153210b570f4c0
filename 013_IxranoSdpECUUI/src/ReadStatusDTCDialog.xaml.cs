namespace Ixrano.Sdp.ECU.UI
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.SDP3Extensions;
    using Ixrano.Sdp.ECU.User;
    using Ixrano.Sdp.EventBroker;
    using Ixrano.Sdp.UserFramework;
    using Ixrano.Sdp.UserFramework.UI;
    using EventManager = Ixrano.Sdp.EventBroker.EventManager;

    /// <summary>
    /// This is the code behind for the ReadStatusDTCDialog
    /// </summary>
    public partial class ReadStatusDTCDialog : Window, IView
    {
        #region Fields 
        /// <summary>
        /// Set only through Initialize; when the wrapper is not a ReadStatusDTCModelWrapper the
        /// cast leaves this null.
        /// </summary>
        private ReadStatusDTCModelWrapper _wrapper;
        #endregion
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the ReadStatusDTCDialog Dialog class.
        /// </summary>
        public ReadStatusDTCDialog()
        {
            this.InitializeComponent();

            //// The main window is owner so that the dialog will pop-up at the 
            //// center of the main window
            this.Owner = System.Windows.Application.Current.MainWindow;
            // The explanations are appended to whatever the document already holds, so it is
            // cleared first, giving exactly the three resource texts in order.
            this.Description.Document.Blocks.Clear();
            string strExplanation1 = this.Resources["Explanation1"].ToString();
            this.Description.TryParseAndAppendHTML(strExplanation1);
            string strExplanation2 = this.Resources["Explanation2"].ToString();
            this.Description.TryParseAndAppendHTML(strExplanation2);
            string strExplanation3 = this.Resources["Explanation3"].ToString();
            this.Description.TryParseAndAppendHTML(strExplanation3);
            // These subscriptions hold this window through the event manager until
            // ReadStatusDTCs_Closed removes them, so the two handlers must stay paired with the
            // matching removals there.
            EventManager.Event<GenericEventArgs<int>>("ECU.DTCStatus").Activated += new System.EventHandler<GenericEventArgs<int>>(this.UpdateUI);
            EventManager.Event<GenericEventArgs<string>>("ECU.DTCHeader").Activated += new System.EventHandler<GenericEventArgs<string>>(this.UpdateHeaderUI);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the width of dialog dependent of the current screen monitor.
        /// </summary>
        /// <value>The width of the dialog dependent of the current screen monitor.</value>
        public double MonitorDependentWidth
        {
            get
            {
                // The width follows the monitor the main window is on, at 60% of its resolution;
                // on a 1920 pixel wide screen the dialog is 1152 wide.
                return WindowHelper.GetScreenResolutionOfCurrentMonitor(System.Windows.Application.Current.MainWindow).Width * 0.6;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The function is called when the window source is initialized
        /// </summary>
        protected override void OnSourceInitialized(System.EventArgs e)
        {
            base.OnSourceInitialized(e);
        }
        /// <summary>
        /// The function is called when the View is initialized. The View recieves the ModelWrapper class.
        /// The ModelWrapper have references to all Models associated with the View.
        /// </summary>
        /// <param name="wrapper">This is the source Model Wrapper.</param>
        public void Initialize(IModelWrapper wrapper)
        {
            // The dialog has no data binding; all display comes from the status and header events.
            this._wrapper = wrapper as ReadStatusDTCModelWrapper;
        }

        /// <summary>
        /// This function is called when the Native Dialog Window is closing
        /// </summary>
        public void ViewClosing()
        {
        }

        /// <summary>
        /// This function is called when the Models are loaded.
        /// </summary>
        public void ModelLoaded()
        {
        }
        /// <summary>
        /// This function updates the UI controls userd for Header.
        /// </summary>
        /// <param name="sender">Object, the sender</param>      
        /// <param name="e">GenericEventArgs, indicating the updated status</param>
        private void UpdateHeaderUI(object sender, GenericEventArgs<string> e)
        {
            // The header text arrives as a finished string and is shown exactly as sent.
            this.DTCIdAndHeading.Text = e.Value;
            this.DTCIdAndHeading.FontWeight = FontWeights.Bold;
        }

        /// <summary>
        /// This function updates the UI controls userd for DTCStatus.
        /// </summary>
        /// <param name="sender">Object, the sender</param>      
        /// <param name="e">GenericEventArgs, indicating the updated status</param>
        private void UpdateUI(object sender, GenericEventArgs<int> e)
        {
            // Each branch rewrites the labels and icons it uses, so a later status replaces an
            // earlier one rather than adding to it.
            string strText;
            // Status 1 is the active case and shows only the active icon and text; it hides the
            // exclamation icon but does not reset the gray foreground a previous status may have set.
            if (e.Value == 1)
            {
                this._activeReadStatusDTC.Visibility = Visibility.Visible;
                this._exclamation.Visibility = Visibility.Hidden;
                strText = this.Resources["ActiveDTC"].ToString();
                this.Col2Row1Label.Text = strText;
                this.Col2Row3Label.Text = string.Empty;
                this.Col2Row5Label.Text = string.Empty;
            }
            else if (e.Value == 2)  // PendingDTC
            {
                this._activeReadStatusDTC.Visibility = Visibility.Hidden;
                strText = this.Resources["CheckTest"].ToString();
                this.Col2Row1Label.Text = strText;
                // The gray foreground set here by statuses 2 to 4 is never reset by any branch, so
                // after one of them the status 1 and 5 texts also appear gray.
                this.Col2Row1Label.Foreground = SystemColors.GrayTextBrush;
                strText = this.Resources["ConditionFulfilled"].ToString();
                this.Col2Row3Label.Text = strText;
                // Only the pending status shows the exclamation icon, beside the bottom label.
                this._exclamation.Visibility = Visibility.Visible;
                strText = this.Resources["PendingDTC"].ToString();
                this.Col2Row5Label.Text = strText;
            }
            else if (e.Value == 3)
            {
                this._activeReadStatusDTC.Visibility = Visibility.Hidden;
                strText = this.Resources["CheckTest"].ToString();
                this.Col2Row1Label.Text = strText;
                this.Col2Row1Label.Foreground = SystemColors.GrayTextBrush;
                strText = this.Resources["ConditionFulfilled"].ToString();
                this.Col2Row3Label.Text = strText;
                this._exclamation.Visibility = Visibility.Hidden;
                strText = this.Resources["NoError"].ToString();
                this.Col2Row5Label.Text = strText;
            }
            else if (e.Value == 4)
            {
                this._activeReadStatusDTC.Visibility = Visibility.Hidden;
                strText = this.Resources["CheckTest"].ToString();
                this.Col2Row1Label.Text = strText;
                this.Col2Row1Label.Foreground = SystemColors.GrayTextBrush;
                strText = this.Resources["ConditionFulfilled"].ToString();
                this.Col2Row3Label.Text = strText;
                this._exclamation.Visibility = Visibility.Hidden;
                this.Col2Row5Label.Text = string.Empty;
            }
            else if (e.Value == 5)
            {
                this._activeReadStatusDTC.Visibility = Visibility.Hidden;
                strText = this.Resources["CheckTest"].ToString();
                this.Col2Row1Label.Text = strText;
                this.Col2Row3Label.Text = string.Empty;
                this._exclamation.Visibility = Visibility.Hidden;
                this.Col2Row5Label.Text = string.Empty;
            }
            else if (e.Value == 0)
            {
                // Status 0 blanks every label and hides both icons. Values outside 0 to 5 leave
                // the display unchanged.
                this._activeReadStatusDTC.Visibility = Visibility.Hidden;
                this.Col2Row1Label.Text = string.Empty;
                this.Col2Row3Label.Text = string.Empty;
                this._exclamation.Visibility = Visibility.Hidden;
                this.Col2Row5Label.Text = string.Empty;
            }
        }        
        #endregion

        /// <summary>
        /// Removing a new delegate built from the same instance method detaches the one added in
        /// the constructor, because delegates that point to the same target and method compare
        /// equal.
        /// </summary>
        private void ReadStatusDTCs_Closed(object sender, System.EventArgs e)
        {
            EventManager.Event<GenericEventArgs<int>>("ECU.DTCStatus").Activated -= new System.EventHandler<GenericEventArgs<int>>(this.UpdateUI);
            EventManager.Event<GenericEventArgs<string>>("ECU.DTCHeader").Activated -= new System.EventHandler<GenericEventArgs<string>>(this.UpdateHeaderUI);
        }

        /// <summary>
        /// Event handler when the close button is clicked
        /// </summary>
        /// <param name="sender">The button that was clicked.</param>
        /// <param name="e">Event of click, unused.</param>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
