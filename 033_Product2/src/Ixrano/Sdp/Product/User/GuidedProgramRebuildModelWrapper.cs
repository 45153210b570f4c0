using System;
using System.Collections.ObjectModel;
using System.Linq;
using Ixrano.Sdp.UserFramework.User;
using Ixrano.Sdp.Measurement.Facade;
using System.Windows.Controls;
using Ixrano.Sdp.EventBroker;
using sops;
using Product2.ent;
using System.Windows;

namespace Ixrano.Sdp.Product.User
{
    #region Software Design Description
    #region Part Requirement Specification
    /* Software Requirement Identifiers 
     * 
     * Product.Local.ProgramRebuild.ENT.1.0.1    : Support for maximum rebuild version
     * Product.Local.ProgramRebuild.GUI.11.0    : Connection steps
     * Product.Local.ProgramRebuild.GUI.12.0    : Connection steps
     * Product.Local.ProgramRebuild.GUI.13.0    : Connection steps
     * Product.Local.ProgramRebuild.GUI.14.1    : Connection steps
     * Product.Local.ProgramRebuild.GUI.14.2    : Connection steps
     * Product.Local.ProgramRebuild.GUI.14.3    : Connection steps
     * Product.Local.ProgramRebuild.GUI.14.4    : Connection steps
     * Product.Local.ProgramRebuild.GUI.14.7    : Connection steps
     * Product.Local.ProgramRebuild.GUI.15.0    : Log
     * Product.Local.ProgramRebuild.GUI.16.0    : Log
     * Product.Local.ProgramRebuild.GUI.17.0    : Log
     * Product.Local.ProgramRebuild.GUI.18.0    : Log
     * Product.Local.ProgramRebuild.GUI.19.0    : Log
     * Product.Local.ProgramRebuild.GUI.20.0    : Log
     * Product.Local.ProgramRebuild.GUI.20.1    : Log
     */
    #endregion
    #endregion

    ///<summary>
    /// This class is the ViewModel for the Guided Product Rebuild dialog.
    ///</summary>
    /// <remarks>
    ///<para><b>Requirements:</b></para>
    ///<list type="">
    ///<item>Product.Local.ProgramRebuild.GUI.11.0  : Connection steps</item>
    ///<item>Product.Local.ProgramRebuild.GUI.12.0  : Connection steps</item>
    ///<item>Product.Local.ProgramRebuild.GUI.13.0  : Connection steps</item>
    ///<item>Product.Local.ProgramRebuild.GUI.14.1  : Connection steps</item>
    ///<item>Product.Local.ProgramRebuild.GUI.14.2  : Connection steps</item>
    ///<item>Product.Local.ProgramRebuild.GUI.14.3  : Connection steps</item>
    ///<item>Product.Local.ProgramRebuild.GUI.14.4  : Connection steps</item>
    ///<item>Product.Local.ProgramRebuild.GUI.14.7  : Connection steps</item>
    ///<item>Product.Local.ProgramRebuild.GUI.15.0  : Log</item>
    ///<item>Product.Local.ProgramRebuild.GUI.16.0  : Log</item>
    ///<item>Product.Local.ProgramRebuild.GUI.17.0  : Log</item>
    ///<item>Product.Local.ProgramRebuild.GUI.18.0  : Log</item>
    ///<item>Product.Local.ProgramRebuild.GUI.19.0  : Log</item>
    ///<item>Product.Local.ProgramRebuild.GUI.20.0  : Log</item>
    ///<item>Product.Local.ProgramRebuild.GUI.20.1  : Log</item>
    ///</list>
    /// </remarks>
    public class GuidedProgramRebuildModelWrapper : ModelWrapper
    {

        #region Member Variables + Events

        /// <summary>
        /// Raised by DisableCancelButton so that the view can turn the cancel button off while a
        /// step must not be stopped.
        /// </summary>
        public event EventHandler<EventArgs> OnDisableCancelButton;
        protected void raise_OnDisableCancelButton(Object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = OnDisableCancelButton;
            // With no subscriber the request is silently dropped.
            if (handler != null)
                handler(sender, e);
        }


        /// <summary>
        /// Counterpart of OnDisableCancelButton; the two have to be raised in pairs or the button
        /// stays off.
        /// </summary>
        public event EventHandler<EventArgs> OnEnableCancelButton;
        protected void raise_OnEnableCancelButton(Object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = OnEnableCancelButton;
            if (handler != null)
                handler(sender, e);
        }

        // [Yes string.]
        private string _yes;
        // [No String]
        private string _no;
        // [Failed String]
        private string _failed;
        // [Finished String]
        private string _finished;
        // [Unexpected String]
        private string _unexpected;

        // [CallToEcuFailed string]
        private string _callToEcuFailedMsg;
        // [CallToProductFailed string]
        private string _callToProductFailedMsg;
        // [OpenSopsFailed string]
        private string _openSopsFailedMsg;

        // [OkButton Text]
        private string _okButtonText;
        // [CancelButton Text]
        private string _cancelButtonText;

        // Collection of steps used in progress information to user
        private ObservableCollection<RebuildStepInfo> _stepList = new ObservableCollection<RebuildStepInfo>();
        // Messages shown in the log, in the order they were added
        private ObservableCollection<Message> _logText = new ObservableCollection<Message>();

        unsafe gmf.GuidedMethod* _guidedMethod;

        private bool _continueButton;

        private string _sopsName;
        unsafe Product2.ent.Product* _product;
        unsafe sops.ISops* _sopsFromFile;

        /// <summary>
        /// The step counters below have setters only and are not read in this class.
        /// </summary>
        unsafe gmf.Step* _currentStep;
        private int _currentConversionStep;
        private int _numberOfConversionSteps;

        #endregion

        #region Methods

        /// <summary>
        /// Clear the current SOPS of the product when canceled.
        /// </summary>
        unsafe private void OnCanceled()   
        {
            // Passing null unbinds the product from any current rebuild file, so a cancelled or
            // disposed dialog leaves no file attached.
            Module1.SetCurrentSops(_product, null);
        }
        #endregion

        #region Initializion methods

        /// <summary>
        /// This method is to put code that is executed right after the wrapper has been initialized.
        /// </summary>
        ///<remarks>
        ///<para><b>Requirements:</b></para>
        ///<list type="">
        ///<item>Product.Local.ProgramRebuild.GUI.11.0  : Connection steps</item>
        ///<item>Product.Local.ProgramRebuild.GUI.14.4  : Connection steps</item>
        ///</list>
        ///</remarks>
        public void Initialized()
        {

        }

        #endregion

        #region Properties

        /// <summary>
        /// The message list.
        /// </summary>
        ///<remarks>
        ///<para><b>Requirements:</b></para>
        ///<list type="">
        ///<item>Product.Local.ProgramRebuild.GUI.16.0  : Log</item>
        ///<item>Product.Local.ProgramRebuild.GUI.17.0  : Log</item>
        ///<item>Product.Local.ProgramRebuild.GUI.20.0  : Log</item>
        ///</list>
        ///</remarks>
        public ObservableCollection<Message> LogText
        {
            get
            {
                return _logText;
            }
        }

        /// <summary>
        /// The step list.
        /// </summary>
        ///<remarks>
        ///<para><b>Requirements:</b></para>
        ///<list type="">
        ///<item>Product.Local.ProgramRebuild.GUI.11.0  : Connection steps</item>
        ///<item>Product.Local.ProgramRebuild.GUI.13.0  : Connection steps</item>
        ///<item>Product.Local.ProgramRebuild.GUI.14.1  : Connection steps</item>
        ///<item>Product.Local.ProgramRebuild.GUI.14.2  : Connection steps</item>
        ///<item>Product.Local.ProgramRebuild.GUI.14.3  : Connection steps</item>
        ///<item>Product.Local.ProgramRebuild.GUI.14.4  : Connection steps</item>
        ///<item>Product.Local.ProgramRebuild.GUI.14.7  : Connection steps</item>
        ///<item>Product.Local.ProgramRebuild.GUI.15.0  : Log</item>
        ///<item>Product.Local.ProgramRebuild.GUI.16.0  : Log</item>
        ///<item>Product.Local.ProgramRebuild.GUI.17.0  : Log</item>
        ///<item>Product.Local.ProgramRebuild.GUI.18.0  : Log</item>
        ///<item>Product.Local.ProgramRebuild.GUI.19.0  : Log</item>
        ///<item>Product.Local.ProgramRebuild.GUI.20.0  : Log</item>
        ///<item>Product.Local.ProgramRebuild.GUI.20.1  : Log</item>
        ///</list>
        ///</remarks>
        public ObservableCollection<RebuildStepInfo> StepList
        {
            get
            {
                return _stepList;
            }
        }

        /// <summary>
        /// Raises a change notification so the view can update the continue button as soon as the
        /// value changes.
        /// </summary>
        public bool ContinueButton
        {
            get
            {
                return _continueButton;
            }
            set
            {
                this._continueButton = value;
                // Notify that the status has changed
                NotifyPropertyChanged("ContinueButton");
            }
        }

        public string OkButtonText
        {
            get { return _okButtonText; }
            set { _okButtonText = value; }
        }
        public string CancelButtonText
        {
            get { return _cancelButtonText; }
            set { _cancelButtonText = value; }
        }
        public string CallToEcuFailedMsg
        {
            get { return _callToEcuFailedMsg; }
            set { _callToEcuFailedMsg = value; }
        }
        public string CallToProductFailedMsg
        {
            get { return _callToProductFailedMsg; }
            set { _callToProductFailedMsg = value; }
        }
        public string OpenSopsFailedMsg
        {
            get { return _openSopsFailedMsg; }
            set { _openSopsFailedMsg = value; }
        }

        ///<summary>
        /// Get text presentation string for yes
        ///</summary>
        public string TextPresentationYes
        {
            get { return _yes; }
            set { _yes = value; }
        }

        ///<summary>
        /// Get text presentation string for no
        ///</summary>
        public string TextPresentationNo
        {
            get { return _no; }
            set { _no = value; }
        }
        
        ///<summary>
        /// Get text presentation string for failed
        ///</summary>
        public string TextPresentationFailed
        {
            get { return _failed; }
            set { _failed = value; }
        }

        ///<summary>
        /// Get text presentation string for finished
        ///</summary>
        public string TextPresentationFinished
        {
            get { return _finished; }
            set { _finished = value; }
        }

        ///<summary>
        /// Get text presentation string for unexpected
        ///</summary>
        public string TextPresentationUnexpected
        {
            get { return _unexpected; }
            set { _unexpected = value; }
        }

        /// <summary>
        /// Get the converted SOPS.
        /// </summary>
        public unsafe ISops* SopsFromFile
        {
            // Read only here; the value is set outside this class.
            get { return _sopsFromFile; }
        }

        /// <summary>
        /// Set current step number
        /// </summary>
        public int CurrentStep
        {
            set { _currentConversionStep = value; }
        }

        /// <summary>
        /// Set number of steps
        /// </summary>
        public int NumberOfSteps
        {
            set { _numberOfConversionSteps = value; }
        }
        #endregion

        #region Methods
        public void CheckStep(int position)
        {
            // Position is a zero-based index into StepList; values out of range throw
            // ArgumentOutOfRangeException. The same applies to the marker methods below.
            _stepList[position].StepIcon = "Resources/StepTick.png";
        }

        public void ClearStep(int position)
        {
            // Null removes the marker icon from the step.
            _stepList[position].StepIcon = null;
        }

        public void SelectStep(int position)
        {
            _stepList[position].StepIcon = "Resources/StepArrow.png";
        }

        public void WarningStep(int position)
        {
            _stepList[position].StepIcon = "Resources/StepWarning.png";
        }

        public void ErrorStep(int position)
        {
            _stepList[position].StepIcon = "Resources/StepError.png";
        }

        public void AddMessage(string header, string msg)
        {
            Message message = new Message();
            message.Header = header;
            message.Msg = msg;
            // Appends in call order, so the log shows messages in the order they were added.
            _logText.Add(message);
        }

        /// <summary>
        /// Disable the cancel button.
        /// </summary>
        public void DisableCancelButton()
        {
            // A fresh EventArgs is used each time; subscribers receive no extra data.
            this.raise_OnDisableCancelButton(this, new EventArgs());
        }

        /// <summary>
        /// Enable the cancel button.
        /// </summary>
        public void EnableCancelButton()
        {
            this.raise_OnEnableCancelButton(this, new EventArgs());
        }

        /// <summary>
        /// Class destructor.
        /// </summary>
        /// <param name="disposing">True or false.</param>
        protected override unsafe void Dispose(bool disposing)
        {
            // Clear the current SOPS of the product
            if (disposing)
            {
                // The product is unbound first, and the finally block makes sure the base native
                // cleanup still runs if that throws.
                try
                {
                    OnCanceled();
                }

                finally
                {
                    // As the base class of the ModelWrapper inherits from a native C++
                    // class that is owning this memory we must also call the destructor
                    // of this class to prevent memory leakage.

                    base.Dispose(true);
                }
            }
            else
            {
                // No managed resources to be freed in this derived
                // class, call the destructor of the base class.

                base.Dispose(false);
            }
        }

        #endregion
    }
    #region Software Design Description
    #region Part Internal Design
    /* State chart: Process_ReflashSwitch_SWDD_ProcessReflashSwitch_SDDPART_RP74
     * INIT
     * PreCheck
     *     / Error
     * CreateConnection
     *     / Error
     * ManageProductData
     *     / Error
     * DoRebuild
     *     / Error
     */
    #endregion
    #endregion
}
