using System;
using System.Collections.ObjectModel;
using System.Linq;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.UserFramework.User;
using System.Windows.Controls;
using Product2.ent;
using Std;
using System.Windows;

namespace Ixrano.Sdp.Product.User
{
    #region Software Design Description
    #region Part Requirement Specification
    /*
     * Product.Local.ViewEmissionDTC.ENT.1.0.3
     * Product.Local.ViewEmissionDTC.GUI.1.0
     * Product.Local.ViewEmissionDTC.GUI.2.0.2
     * Product.Local.ViewEmissionDTC.GUI.6.2
     * Product.Local.ViewEmissionDTC.GUI.8.0
     * Product.Local.ViewEmissionDTC.GUI.9.0
     * Product.Local.ViewEmissionDTC.GUI.10.0
     */
    #endregion
    #endregion

    ///<summary>
    /// ViewEmissionDTCModelWrapper handles the communication  between the  Product core and the 
    ///  view emission dtc user code and helps in displaying the emission error codes
    ///  are being viewed.
    ///</summary>
    /// Requirements.
    ///<remarks>
    ///<para><b>Requirements:</b></para>
    ///<list type="">
    ///<item>Product.Local.ViewEmissionDTC.GUI.1.0  : Read Emission DTC takes to long</item>
    ///<item>Product.Local.ViewEmissionDTC.GUI.8.0  : One window is to be swiched of</item>
    ///</list>
    ///</remarks>
    public partial class ViewEmissionDTCModelWrapper : ModelWrapper
    {

        #region Private Member Variables

        /// <summary>
        /// Holds the display strings only; nothing links an entry back to its native EmissionDTC.
        /// </summary>
        private ObservableCollection<String> _errorCodeCollection;
        unsafe Product2.ent.Product* _product;
        /// <summary>
        /// Not read or written in this class.
        /// </summary>
        private bool isDialogClosed;

        #endregion

        #region Methods

        ///<summary>
        /// This method is called when the wrapper is disposed.
        ///</summary>
        ///<remarks>
        ///<para><b>Requirements:</b></para>
        ///<list type="">
        ///<item>Product.Local.ViewEmissionDTC.GUI.8.0  : One window is to be swiched of</item>
        ///</list>
        ///</remarks>
        private void OnCanceled()
        {

        }

        ///<summary>
        /// This method captures the view closing event from the view call layer
        /// and initiazes the de-registration of the external events.
        ///</summary>
        ///<remarks>
        ///<para><b>Requirements:</b></para>
        ///<list type="">
        ///<item>Product.Local.ViewEmissionDTC.GUI.8.0  : One window is to be swiched of</item>
        ///<item>Product.Local.ViewEmissionDTC.GUI.9.0  : Note recording DTC operation</item>
        ///<item>Product.Local.ViewEmissionDTC.GUI.10.0  : Configured quiry</item>
        ///</list>
        ///</remarks>
        public override void ViewClosing()
        {
            // UnSubscribe external events
            MenuEvents.MenuItems["MainMenuViewEmissionDTC"].Clicked -= new EventHandler<EventArgs>(MenuViewEmissionDTCClicked);
        }

        /// <summary>
        /// Adds an EmissionDTC to the list.
        /// </summary>
        /// <param name="emissionDTC">EmissionDTC to be added.</param>
        ///<remarks>
        ///<para><b>Requirements:</b></para>
        ///<list type="">
        ///<item>Product.Local.ViewEmissionDTC.GUI.6.2  : Process View Emission error codes takes to long</item>
        ///</list>
        ///</remarks>
        unsafe public void AddToEmissionDTCCollection(EmissionDTC* emissionDTC)
        {
            // The status text is copied out at once, so the native code may free the EmissionDTC
            // after this call returns.
            NativeDiagnosticCode* dtcStr = Module1.GetEmissionDtcStatus(emissionDTC);
            string dtcString = Module1.ToManagedString(Module1.GetBegin(dtcStr), Module1.GetEnd(dtcStr));

            // Duplicates are kept; calling this twice with the same code lists it twice.
            _errorCodeCollection.Add(dtcString);
        }

        /// <summary>
        /// Clears the list of EmissionDTCs.
        /// </summary>
        ///<remarks>
        ///<para><b>Requirements:</b></para>
        ///<list type="">
        ///<item>Product.Local.ViewEmissionDTC.GUI.6.2  : Process View Emission error codes takes to long</item>
        /// </list>
        ///</remarks>
        public void ClearEmissionDTCCollection()
        {
            // Clearing the same instance keeps the view binding attached; assigning a new
            // collection through the setter sends no notification.
            _errorCodeCollection.Clear();
        }

        /// <summary>
        /// This method is invoked when it is determined that the dialog should close.
        /// </summary>
        ///<remarks>
        ///<para><b>Requirements:</b></para>
        ///<list type="">
        ///<item>Product.Local.ViewEmissionDTC.GUI.1.0  : Read Emission DTC takes to long</item>
        ///<item>Product.Local.ViewEmissionDTC.GUI.6.2  : Process View Emission error codes takes to long</item>
        ///</list>
        ///</remarks>
        public void CloseDialog()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// The collection of emission DTCs to be shown in the dialog.
        /// </summary>
        ///<remarks>
        ///<para><b>Requirements:</b></para>
        ///<list type="">
        ///<item>Product.Local.ViewEmissionDTC.GUI.1.0  : Read Emission DTC takes to long</item>
        ///<item>Product.Local.ViewEmissionDTC.GUI.2.0.2 : Result should be presented</item>
        ///</list>
        ///</remarks>
        public ObservableCollection<String> ErrorCodeCollection
        {
            get { return _errorCodeCollection; }
            // No change notification, so replacing the collection after binding is not seen by the
            // view.
            set { _errorCodeCollection = value; }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// This method subscribes to any external events.
        /// Used to initiate a procedure at the external event.
        ///</summary>
        ///<remarks>
        ///<para><b>Requirements:</b></para>
        ///<list type="">
        ///<item>Product.Local.ViewEmissionDTC.GUI.8.0  : One window is to be swiched of</item>
        ///<item>Product.Local.ViewEmissionDTC.GUI.9.0  : Note recording DTC operation</item>
        ///<item>Product.Local.ViewEmissionDTC.GUI.10.0 : Configured quiry</item>
        ///</list>
        ///</remarks>
        private void SubscribeForExternalEvents()
        {
            // Subscribe to main menu irem
            MenuEvents.MenuItems["MainMenuViewEmissionDTC"].Clicked += new EventHandler<EventArgs>(this.MenuViewEmissionDTCClicked);
        }

        /// <summary>
        /// This method unsubscribes any external events.
        /// </summary>
        ///<remarks>
        ///<para><b>Requirements:</b></para>
        ///<list type="">
        ///<item>Product.Local.ViewEmissionDTC.GUI.8.0  : One window is to be swiched of</item>
        ///<item>Product.Local.ViewEmissionDTC.GUI.9.0  : Note recording DTC operation</item>
        ///<item>Product.Local.ViewEmissionDTC.GUI.10.0 : Configured quiry</item>
        ///</list>
        ///</remarks>
        private void UnsubscribeForExternalEvents()
        {
            // Unsubscribe to main menu irem
            MenuEvents.MenuItems["MainMenuViewEmissionDTC"].Clicked -= new EventHandler<EventArgs>(this.MenuViewEmissionDTCClicked);
        }

        /// <summary>
        /// Class destructor.
        /// </summary>
        /// <param name="disposing">True or false.</param>
        protected override void
        Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Called for its place in the dispose order even though it does nothing, so
                    // that base cleanup always runs in finally.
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
    /* State chart: Process_View_Emission_Errorcodes_SWDD_ReadingEmissionDTCsAndConvert_sdd8_local_ViewEmissionDTC_RP05 
     * INIT, 
     */
    #endregion
    #endregion
}
