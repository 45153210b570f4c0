using System;
using System.Collections.ObjectModel;
using System.Text;
using Ixrano.Sdp.UserFramework.User;
using Ixrano.Sdp.Measurement.Facade;
using Ixrano.Sdp.EventBroker;
using
System.Windows.Threading;
using Product2.ent;
using Std;
using System.Windows;

namespace Ixrano.Sdp.Product.User
{
    #region Software Design Description
    #region Part Requirement Specification
    /*
    * Product.Local.CreateProduct.GUI.15.0
    * Product.Local.CreateProduct.GUI.16.0
    * Product.Local.CreateProduct.GUI.17.0
    * Product.Local.CreateProduct.GUI.18.0
    * Product.Local.CreateProduct.GUI.19.0
    * Product.Local.CreateProduct.GUI.20.0
     * Product.Local.CreateProduct.GUI.15.1
     * Product.Local.CreateProduct.GUI.2.0
    */
    #endregion
    #endregion

    ///<summary>
    /// This class is the 'MV' part of the 'MVVM' pattern used in the Create Product dialog.
    ///</summary>
    /// <remarks>
    ///<para><b>Requirements:</b></para>
    ///<list type="">
    ///<item>Product.Local.CreateProduct.GUI.15.0  : Log</item>
    ///<item>Product.Local.CreateProduct.GUI.16.0  : Log</item>
    ///<item>Product.Local.CreateProduct.GUI.17.0  : Log</item>
    ///<item>Product.Local.CreateProduct.GUI.18.0  : Log</item>
    ///<item>Product.Local.CreateProduct.GUI.19.0  : Log</item>
    ///<item>Product.Local.CreateProduct.GUI.20.0  : Log</item>
    ///<item>Product.Local.CreateProduct.GUI.2.0  : Thread guided method</item>
    ///<item>Product.Local.CreateProduct.GUI.15.1  : Guided method execution time display</item>
    ///</list>
    /// </remarks>
    public class CreateProductModelWrapper : ModelWrapper, System.ComponentModel.INotifyPropertyChanged
    {
        private ObservableCollection<ConnectionStepInfo> _connectionSteps;
        private ObservableCollection<Message> _logText;
        private bool _ContinueButton;
        private DateTime _stepTimeStart;
        private string _guidedMethodName;
        /// <summary>
        /// Not read or written in this class.
        /// </summary>
        private ValueType _totalTime;
        private string _sTotalTime;

        #region Dialog control methods

        public event EventHandler<GenericEventArgs<bool>> OnAutoCloseDialog;
        protected void raise_OnAutoCloseDialog(Object sender, GenericEventArgs<bool> e)
        {
            EventHandler<GenericEventArgs<bool>> handler = OnAutoCloseDialog;
            // With no subscriber the close request is dropped and the dialog stays open.
            if (handler != null)
                handler(sender, e);
        }

        /// <summary>
        /// Sets the actual Guided Method name.
        /// </summary>
        /// <param name="name">The name of the Guided Method.</param>
        ///<remarks>
        ///<para><b>Requirements:</b></para>
        ///<list type="">
        ///<item>Product.Local.CreateProduct.GUI.15.1  : Guided method execution time display</item>
        ///</list>
        ///</remarks>
        unsafe public void SetGuidedMethodName(NativeString* name)
        {
            uint txtLength = Module1.GetLength(name);
            // The native length is unsigned; values above int.MaxValue cannot be given to the
            // string constructor.
            if (txtLength > int.MaxValue)
            {
                throw new System.ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");                
            }
            char* strPtr = Module1.GetChars(name);
            // Exactly txtLength chars are copied, so no terminator is needed.
            _guidedMethodName = new string(strPtr, 0, (int)txtLength);
            
            // GuidedMethodName has no setter, so this notification is the only way the view learns
            // of the new name.
            this.NotifyPropertyChanged("GuidedMethodName"); 
        }

        #endregion

        #region Methods
        /// <summary>
        /// Clear the icon marker for the specified step in the connection steps list
        /// </summary>
        /// <param name="position">The list position to clear</param>
        public void ClearStep(int position)
        {
            // Position is a zero-based index; a value out of range throws
            // ArgumentOutOfRangeException.
            _connectionSteps[position].StepIcon = null;
        }

        /// <summary>
        /// Mark the icon for the specified step in the connection steps list
        /// </summary>
        /// <param name="position">The list position to mark</param>
        public void SelectStep(int position)
        {
            // There is no CheckStep here, unlike the guided rebuild wrapper; completed steps
            // cannot be ticked from this class.
            _connectionSteps[position].StepIcon = "Resources/StepArrow.png";
        }

        /// <summary>
        /// Mark the warning icon for the specified step in the connection steps list
        /// </summary>
        /// <param name="position">The list position to mark</param>
        public void WarningStep(int position)
        {
            _connectionSteps[position].StepIcon = "Resources/StepWarning.png";
        }

        /// <summary>
        /// Mark the error icon for the specified step in the connection steps list
        /// </summary>
        /// <param name="position">The list position to mark</param>
        public void ErrorStep(int position)
        {
            _connectionSteps[position].StepIcon = "Resources/StepError.png";
        }

        /// <summary>
        /// Add a message to be logged
        /// </summary>
        /// <param name="header">The message header</param>
        /// <param name="message">The message text</param>
        public void AddMessage(string header, string message)
        {
            // The header and the text are stored as given, with no null checks.
            Message msg = new Message();
            msg.Header = header;
            msg.Msg = message;
            // Add the message to the list
            _logText.Add(msg);
        }
        #endregion

        #region Properties

        /// <summary>
        /// The message list
        /// </summary>
        ///<remarks>
        ///<para><b>Requirements:</b></para>
        ///<list type="">
        ///<item>Product.Local.CreateProduct.GUI.15.0  : Log</item>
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
        /// The guided method name
        /// </summary>
        ///<remarks>
        ///<para><b>Requirements:</b></para>
        ///<list type="">
        ///<item>Product.Local.CreateProduct.GUI.15.1  : Guided method execution time display</item>
        ///</list>
        ///</remarks> 
        public string GuidedMethodName
        {
            get
            {
                return _guidedMethodName;
            }
        }

        /// <summary>
        /// Read only, and the backing field is never set in this class, so this always returns
        /// false.
        /// </summary>
        public bool ContinueButton
        {
            get
            {
                return _ContinueButton;
            }
        }

        public string TotalTime
        {
            get
            {
                return this._sTotalTime;
            }
            set
            {
                // Raises a notification even when the value is the same.
                this._sTotalTime = value;
                // Notify that the status has changed
                this.NotifyPropertyChanged("TotalTime");
            }
        }

        /// <summary>
        /// The step list.
        /// </summary>
        ///<remarks>
        ///<para><b>Requirements:</b></para>
        ///<list type="">
        ///<item>Product.Local.CreateProduct.GUI.15.0  : Log</item>
        ///<item>Product.Local.CreateProduct.GUI.16.0  : Log</item>
        ///<item>Product.Local.CreateProduct.GUI.17.0  : Log</item>
        ///<item>Product.Local.CreateProduct.GUI.18.0  : Log</item>
        ///<item>Product.Local.CreateProduct.GUI.19.0  : Log</item>
        ///<item>Product.Local.CreateProduct.GUI.20.0  : Log</item>
        ///</list>
        ///</remarks>
        public ObservableCollection<ConnectionStepInfo> ConnectionSteps
        {
            get
            {
                return _connectionSteps;
            }
        }

        /// <summary>
        /// Close the dialog.
        /// </summary>
        /// <param name="dialogResult">True or false.</param>
        ///<remarks>
        ///<para><b>Requirements:</b></para>
        ///<list type="">
        ///<item>Product.Local.CreateProduct.GUI.2.0  : Thread guided method</item>
        ///</list>
        ///</remarks>   
        public void CloseDialog(bool dialogResult)
        {
            // The result is passed through unchanged; what the view does on true or false is
            // decided by its handler.
            this.raise_OnAutoCloseDialog(this, new GenericEventArgs<bool>(dialogResult));
        }

        #endregion
    }
    #region Software Design Description
    #region Part Internal Design
    /* State chart: Make_conn_engines_SWDD_MakeConnectToEngines_SDD1_LPA_Reflash_RP24
     * INIT
     * StartStopEngines
     * 
     * Check_Cda
     */
    #endregion
    #endregion
}
