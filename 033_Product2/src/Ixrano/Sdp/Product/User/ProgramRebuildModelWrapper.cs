using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Ixrano.Sdp.UserFramework.User;
using Ixrano.Sdp.EventBroker;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;
using sops;
using Product2.ent;
using Std;
using System.Windows.Controls;
using System.Windows;

namespace Ixrano.Sdp.Product.User
{
    #region Software Design Description
    #region Part Requirement Specification
    /*
     * Product.Local.ProgramRebuild.ENT.1.0.1
     * Product.Local.ProgramRebuild.GUI.10.0
     * Product.Local.ProgramRebuild.GUI.11.0
     * Product.Local.ProgramRebuild.GUI.12.0
     * Product.Local.ProgramRebuild.GUI.13.0
     * Product.Local.ProgramRebuild.GUI.14.1
     * Product.Local.ProgramRebuild.GUI.14.2
     * Product.Local.ProgramRebuild.GUI.14.3
     * Product.Local.ProgramRebuild.GUI.14.4
     * Product.Local.ProgramRebuild.GUI.14.5
     * Product.Local.ProgramRebuild.GUI.14.6
     * Product.Local.ProgramRebuild.GUI.14.7
     * Product.Local.ProgramRebuild.GUI.14.8
     * Product.Local.ProgramRebuild.GUI.14.9
     * Product.Local.ProgramRebuild.GUI.14.10
     * Product.Local.ProgramRebuild.GUI.14.11
     * Product.Local.ProgramRebuild.GUI.14.12
     * Product.Local.ProgramRebuild.GUI.14.13
     * Product.Local.ProgramRebuild.GUI.14.14
     * Product.Local.ProgramRebuild.GUI.14.16
     * Product.Local.ProgramRebuild.GUI.15.0
     * Product.Local.ProgramRebuild.GUI.16.0
     * Product.Local.ProgramRebuild.GUI.17.0
     * Product.Local.ProgramRebuild.GUI.18.0
     * Product.Local.ProgramRebuild.GUI.19.0
     * Product.Local.ProgramRebuild.GUI.4.0
     * Product.Local.ProgramRebuild.GUI.4.1
     * Product.Local.ProgramRebuild.GUI.20.1
     * Product.Local.ProgramRebuild.GUI.5.0
     * Product.Local.ProgramRebuild.GUI.6.0
     * Product.Local.ProgramRebuild.GUI.7.0
     * Product.Local.ProgramRebuild.GUI.8.0
     * Product.Local.ProgramRebuild.GUI.9.0
     * Product.Local.ProgramRebuild.Xml.1.1.1
     * Product.Local.ProgramRebuild.Xml.1.2.1
     * Product.Local.ProgramRebuild.Xml.3.1.1
     * Product.Local.ProgramRebuild.Xml.3.2.1
     * Product.Local.ProgramRebuild.Xml.5.1.1
     */
    #endregion
    #endregion

    ///<summary>
    /// ProgramRebuildModelWrapper handles the communication  between the  Product core, 
    /// the program rebuild dialogs logic and helps  in rebuilding the ecu software.
    ///</summary>
    /// <remarks>
    ///<para><b>Requirements:</b></para>
    ///<list type="">
    ///<item>Product.Local.ProgramRebuild.GUI.14.2 : Read product</item>
    ///<item>Product.Local.ProgramRebuild.GUI.14.4 : Progress bar</item>
    ///<item>Product.Local.ProgramRebuild.GUI.14.5 : Text on progress bar</item>
    ///<item>Product.Local.ProgramRebuild.GUI.14.9 : Video tutorial</item>
    ///<item>Product.Local.ProgramRebuild.GUI.8.4 : Connect to the SOPS server</item>
    ///<item>Product.Local.ProgramRebuild.GUI.8.5 : SOPS server connection failed</item>
    ///<item>Product.Local.ProgramRebuild.GUI.8.7 : Compare local rebuild properties</item>
    ///<item>Product.Local.ProgramRebuild.GUI.8.8 : Write local rebuild to the ECU</item>
    ///<item>Product.Local.ProgramRebuild.GUI.8.11 : Local rebuild failed any preconditions</item>
    ///<item>Product.Local.ProgramRebuild.GUI.4.2 : Information text</item>
    ///<item>Product.Local.ProgramRebuild.Xml.1.1.1 : GUI Event CreateConnectionDemanded</item>
    ///</list>
    /// </remarks>
    public partial class ProgramRebuildModelWrapper : ModelWrapper
    {
        #region Member Variables

        /// <summary>
        /// Native handle of the rebuild file opened from disk; GetOpenedSopsRebuildVersion passes
        /// it to Module1 together with _product, so it has to be set before that call.
        /// </summary>
        unsafe sops.ISops* _sopsFromFile;

        private string _sopsFilePath;

        private string _sopsName;

        /// <summary>
        /// Native product that every Module1 call in this class works on; nothing here checks it
        /// for null, so it must be assigned before any of the rebuild methods run.
        /// </summary>
        unsafe Product2.ent.Product* _product;

        //[Sorroundings]
        //Changed from rebuildPropertyList to RebuildItemList to be able to give Wait texts etc.
        ObservableCollection<RebuildItem> _rebuildItemList;

        //[Messages since 0]
        private string _rebuildProductHdr;

        private string _okButtonText;

        //[Messages since 8]
        private string _writePropertiesFailedMsg;

        private string _readPropertiesFailedMsg;

        private string _writeProdSpecPrimFailedMsg;

        private string _writeProdSpecSecFailedMsg;

        private string _rebuildProductSuccessHeader;

        private string _localRebuildHeader;

        private string _rebuildReadFromECUsMsg;

        private string _affectedECUsNotContactableMsg;

        //[Messages since 9]
        private string _callToProductFailedMsg;

        private string _sopsHolderNoAnswerMsg;

        //[Messages since 10]
        private string _rebuildWritingToECUsMsg;

        private string _writeSopsMsg;

        private string _noParamResetMsg;

        private string _writeToECUMsg;

        private string _readFromECUMsg;

        private string _rebuildCompletedTopDialog;

        //[Message since 20]
        private string _oldValueMsg;

        private string _rebuildDoneMessage;

        #endregion

        #region Initializion methods

        /// <summary>
        /// This method is  invoked  when it  is determined that  the wrapper is to be created.
        /// </summary>
        ///<remarks>
        ///<para><b>Requirements:</b></para>
        ///<list type="">
        ///<item>Product.Local.ProgramRebuild.GUI.4.0  : Compare properties</item>
        ///</list>
        ///</remarks>
        public void Initialized()
        {
            // Subscribing to product selection changed event
            var productSelectionChanged =
                    EventManager.Event<GenericEventArgs<IntPtr>>("Product.ProductSelectionChanged");

            // The handler is added here and never removed in this class, so calling Initialized
            // more than once makes each selection change rebuild the item list several times.
            productSelectionChanged.Activated += new EventHandler<GenericEventArgs<IntPtr>>(LocalRebuildSelectionChanged);
        }

        #endregion

        #region Properties

        ///<summary>
        /// Pointer to the handler of the currently loaded SOPS file.
        ///</summary>
        public unsafe sops.ISops* SopsFromFile
        {
            // Hands out the raw native pointer; the caller must not keep it past the lifetime of
            // whatever owns the opened file.
            get { return _sopsFromFile; }
            // Replacing the pointer only changes what later version queries read; it does not free
            // the previous handle.
            set { _sopsFromFile = value; }
        }

        ///<summary>
        /// Collection used to store the RebuildPropertys.
        ///</summary>
        public ObservableCollection<RebuildItem> RebuildItemList
        {
            get { return _rebuildItemList; }
            set { _rebuildItemList = value; }
        }

        ///<summary>
        /// The title that is to be displayed on the RebuildHeader-label.
        ///</summary>
        public string RebuildProductHdr
        {
            get { return _rebuildProductHdr; }
            set { _rebuildProductHdr = value; }
        }

        ///<summary>
        /// The text that is to be displayed on the ok-button.
        ///</summary>
        public string OkButtonText
        {
            get { return _okButtonText; }
            set { _okButtonText = value; }
        }

        ///<summary>
        /// The MessageBox-text to be displayed when writing the ECU properties fails.
        ///</summary>
        public string WritePropertiesFailedMsg
        {
            get { return _writePropertiesFailedMsg; }
            set { _writePropertiesFailedMsg = value; }
        }

        ///<summary>
        /// The MessageBox-text to be displayed when reading the ECU properties fails.
        ///</summary>
        public string ReadPropertiesFailedMsg
        {
            get { return _readPropertiesFailedMsg; }
            set { _readPropertiesFailedMsg = value; }
        }

        ///<summary>
        /// The MessageBox-text to be displayed when writing the production specifications fails.
        ///</summary>
        public string WriteProdSpecPrimFailedMsg
        {
            get { return _writeProdSpecPrimFailedMsg; }
            set { _writeProdSpecPrimFailedMsg = value; }
        }

        ///<summary>
        /// The MessageBox-text to be displayed when writing the secondary production specifications fails.
        ///</summary>
        public string WriteProdSpecSecFailedMsg
        {
            get { return _writeProdSpecSecFailedMsg; }
            set { _writeProdSpecSecFailedMsg = value; }
        }

        ///<summary>
        /// The MessageBox-text to be displayed when the rebuild procedure has succeeded.
        ///</summary>
        public string RebuildProductSuccessHeader
        {
            get { return _rebuildProductSuccessHeader; }
            set { _rebuildProductSuccessHeader = value; }
        }

        ///<summary>
        /// The text to be displayed as the header of the local rebuild list.
        ///</summary>
        public string LocalRebuildHeader
        {
            get { return _localRebuildHeader; }
            set { _localRebuildHeader = value; }
        }

        ///<summary>
        /// The MessageBox-text to be displayed when the rebuild data is read from the ECUs.
        ///</summary>
        public string RebuildReadFromECUsMsg
        {
            get { return _rebuildReadFromECUsMsg; }
            set { _rebuildReadFromECUsMsg = value; }
        }

        ///<summary>
        /// The MessageBox-text to be displayed when one or several of the affected ECUs are not contactable.
        ///</summary>
        public string AffectedECUsNotContactableMsg
        {
            get { return _affectedECUsNotContactableMsg; }
            set { _affectedECUsNotContactableMsg = value; }
        }

        ///<summary>
        /// The MessageBox-text to be displayed when calling the product failed.
        ///</summary>
        public string CallToProductFailedMsg
        {
            get { return _callToProductFailedMsg; }
            set { _callToProductFailedMsg = value; }
        }

        ///<summary>
        /// The MessageBox-text to be displayed when the SOPS Holder does not respond to our calls.
        ///</summary>
        public string SopsHolderNoAnswerMsg
        {
            get { return _sopsHolderNoAnswerMsg; }
            set { _sopsHolderNoAnswerMsg = value; }
        }

        ///<summary>
        /// The MessageBox-text to be displayed when the rebuild data is written to the ECUs.
        ///</summary>
        public string RebuildWritingToECUsMsg
        {
            get { return _rebuildWritingToECUsMsg; }
            set { _rebuildWritingToECUsMsg = value; }
        }

        ///<summary>
        /// The MessageBox-text to be displayed when the SOPS information is to be written.
        ///</summary>
        public string WriteSopsMsg
        {
            get { return _writeSopsMsg; }
            set { _writeSopsMsg = value; }
        }

        ///<summary>
        /// The MessageBox-text to be displayed when reading from an ECU.
        ///</summary>
        public string ReadFromECUMsg
        {
            get { return _readFromECUMsg; }
            set { _readFromECUMsg = value; }
        }

        ///<summary>
        /// The MessageBox-text to be displayed when writing to an ECU.
        ///</summary>
        public string WriteToECUMsg
        {
            get { return _writeToECUMsg; }
            set { _writeToECUMsg = value; }
        }
        ///<summary>
        /// The MessageBox-text to be displayed when no parameter is reset.
        ///</summary>
        public string NoParamResetMsg
        {
            get { return _noParamResetMsg; }
            set { _noParamResetMsg = value; }
        }

        ///<summary>
        /// The MessageBox-text to be displayed when a rebuild is done.
        ///</summary>
        public string RebuildCompletedTopDialog
        {
            get { return _rebuildCompletedTopDialog; }
            set { _rebuildCompletedTopDialog = value; }
        }

        ///<summary>
        /// The MessageBox-text to be displayed when the old value of rebuild properties is read.
        ///</summary>
        public string OldValueMsg
        {
            get { return _oldValueMsg; }
            set { _oldValueMsg = value; }
        }

        ///<summary>
        /// The message to be displayed when the rebuild is done.
        ///</summary>
        public string RebuildDoneMessage
        {
            get { return _rebuildDoneMessage; }
            set { _rebuildDoneMessage = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// This method is invoked when the selection is changed in the local rebuild list in the Program Rebuild dialog.
        /// </summary>
        /// <param name="sender">The source of the selection changed event.</param>
        /// <param name="e">A generic event arg with an IntPtr as a parameter.</param>
        ///<remarks>
        ///<para><b>Requirements:</b></para>
        ///<list type="">
        ///<item>Product.Local.ProgramRebuild.GUI.12.0 : Compare properties</item>
        ///</list>
        ///</remarks>
        public void LocalRebuildSelectionChanged(object sender, GenericEventArgs<IntPtr> e)
        {
            // The IntPtr carried by the event is ignored; the list is always rebuilt from _product
            // as it stands.
            GetProductRebuildItems();
        }

        public string SopsFilePath
        {
            get { return _sopsFilePath; }
            set { _sopsFilePath = value; }
        }

        public string SopsName
        {
            get { return _sopsName; }
            set { _sopsName = value; }
        }

        /// <summary>
        /// Find the latest rebuild version.
        /// </summary>
        /// <returns>An int with the latest rebuild version.</returns>
        /// <remarks>
        ///<para><b>Requirements:</b></para>
        ///<list type="">
        ///<item>Product.Local.ProgramRebuild.ENT.1.0.1 : Support for maximum rebuild version</item>
        ///</list>
        ///</remarks>
        public unsafe int GetLatestRebuildVersion()
        {
            // This overload takes only the product, which sets it apart from the opened-file
            // version that GetOpenedSopsRebuildVersion reads.
            int max_rebuild_ver = Module1.GetRebuildVersion(_product);
            return max_rebuild_ver;
        }

        /// <summary>
        /// Get the ECU type.
        /// </summary>
        /// <returns>A string containing the ECU type info.</returns>
        ///<remarks>
        ///<para><b>Requirements:</b></para>
        ///<list type="">
        ///<item>Product.Local.ProgramRebuild.GUI.5.0 : ECU type</item>
        ///</list>
        ///</remarks>
        public unsafe string GetProductType()
        {
            string productType;

            // A product with no type yields an empty string instead of a null, so bindings never
            // receive null from this method.
            if (Module1.GetProductType(_product) != null)
            {
                // GetProductType is called a second time here rather than cached; both calls must
                // return the same type for the description to match the check above.
                NativeDiagnosticCode* dtcStr = Module1.GetTypeDescription(Module1.GetProductType(_product));

                // The text is copied from the native begin and end range into a managed string, so
                // the result stays valid after the native buffer changes.
                productType = Module1.ToManagedString(Module1.GetBegin(dtcStr), Module1.GetEnd(dtcStr));
            }
            else
            {
                productType = string.Empty;
            }

            return productType;
        }

        /// <summary>
        /// Restore the local rebuild of the product.
        /// </summary>
        /// <remarks>
        ///<para><b>Requirements:</b></para>
        ///<list type="">
        ///<item>Product.Local.ProgramRebuild.GUI.13.0 : Compare properties</item>
        ///</list>
        ///</remarks>
        public unsafe void RestoreLocalRebuild()
        {
            // Restores the product's own local rebuild; the opened file is not involved in this
            // call.
            Module1.RestoreRebuild(_product);
        }

        /// <summary>
        /// Get the rebuild version of the opened SOPS.
        /// </summary>
        /// <returns>An int containing the rebuild version.</returns>
        /// <remarks>
        ///<para><b>Requirements:</b></para>
        ///<list type="">
        ///<item>Product.Local.ProgramRebuild.GUI.19.0 : Write SOPS information to Product</item>
        ///</list>
        ///</remarks>
        public unsafe int GetOpenedSopsRebuildVersion()
        {
            // Reads the version that the opened file holds for this product; _sopsFromFile must be
            // loaded first.
            int rebuild_ver = Module1.GetRebuildVersion(_product, _sopsFromFile);
            return rebuild_ver;
        }

        /// <summary>
        /// Updates the values for all the measurements for the rebuild properties
        /// in the collection 'propertyList'
        /// </summary>
        /// <param name="propertyList">A collection of rebuild properties.</param>
        ///<remarks>
        ///<para><b>Requirements:</b></para>
        ///<list type="">
        ///<item>Product.Local.ProgramRebuild.GUI.4.0 : Compare properties</item>
        ///</list>
        ///</remarks>
        public void UpdateAllPropertiesForThisLocalRebuild(ObservableCollection<RebuildProperty> propertyList)
        {
            // An indexed loop over the live collection; changing the collection from a measurement
            // update during this loop would shift the indices.
            for (int i = 0; i < propertyList.Count; i++)
            {
                RebuildProperty nextProperty = propertyList[i] as RebuildProperty;

                // Entries that are null are skipped instead of throwing, so a partly filled list
                // still updates.
                if (nextProperty != null)
                {
                    nextProperty.updateMeasurment();
                }
            }
        }

        /// <summary>
        /// Update the continuous value of a rebuild property.
        /// </summary>
        /// <param name="rebuildProperty">The rebuild property to update.</param>
        /// <param name="value">The new continuous value.</param>
        public void UpdateContinuousValue(RebuildProperty rebuildProperty, double value)
        {
            // No null check: a null property throws NullReferenceException.
            rebuildProperty.updateContinuousValue(value);
        }

        /// <summary>
        /// Get some essential info for the specific ECU that needs to be rebuilt.
        /// This method is used by the Program Rebuild dialog.
        /// </summary>
        /// <param name="productRebuild">The selected product rebuild</param>
        /// <returns>A string containing the wanted info</returns>
        /// <remarks>
        ///<para><b>Requirements:</b></para>
        ///<list type="">
        ///<item>Product.Local.ProgramRebuild.GUI.10.0 : Presentation text</item>
        ///<item>Product.Local.ProgramRebuild.Xml.5.1.1 : Presentation text</item>
        ///</list>
        ///</remarks>
        private unsafe string GetInfoForSelectedProperty(LocalProductRebuild* productRebuild)
        {
            // A null rebuild gives an empty presentation text instead of an error.
            if (productRebuild == null)
            {
                return "";
            }

            NativeString* strTempArr2;
            NativeString* strTempArr1;

            uint length2;
            uint length1;
            uint txtLength;

            // The sections are read in the order five, six, one, and that order is the order of
            // the displayed text.
            NativeString* txt = Module1.RebuildSectionFive((ProductRebuild*)productRebuild);

            txtLength = Module1.GetLength(txt);
            // Native lengths are unsigned; anything above int.MaxValue cannot be passed to the
            // string constructor, so it is rejected instead of wrapping to a negative count.
            if (txtLength > int.MaxValue)
            {
                throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
            }
            char* strPtr3 = Module1.GetChars(txt);
            // Exactly txtLength chars are copied, so the native text does not need a terminator.
            string str1 = new string(strPtr3, 0, (int)txtLength);
            // Section five is wrapped in bold tags, so the view must render this text as markup.
            string prhsStr1 = "<b>" + str1 + "</b>";

            strTempArr2 = Module1.RebuildSectionSix((ProductRebuild*)productRebuild);

            length2 = Module1.GetLength(strTempArr2);
            if (length2 > int.MaxValue)
            {
                throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
            }
            char* strPtr1 = Module1.GetChars(strTempArr2);
            string nativeStr2 = new string(strPtr1, 0, (int)length2);

            strTempArr1 = Module1.RebuildSectionOne((ProductRebuild*)productRebuild);

            length1 = Module1.GetLength(strTempArr1);
            if (length1 > int.MaxValue)
            {
                throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
            }
            char* strPtr2 = Module1.GetChars(strTempArr1);
            string strTmp = new string(strPtr2, 0, (int)length1);

            // The three parts are joined with no separator; for example "<b>A</b>" + "B" + "C"
            // gives "<b>A</b>BC".
            string product_str = prhsStr1 + nativeStr2 + strTmp;

            return product_str;
        }
        #endregion
    }
    #region Software Design Description
    #region Part Internal Design
    /* State chart: RebuildOnlyLocal_SWDD_LocalRebuildRP00
     * INIT
     * ComplianceCheck
     *     /ReadLocalRebuildFromECUs
     * WriteLocalRebuildToECUs
     * WriteSOPSInfoToProduct
     *     /ReadLocalRebuildInfo
     */
    #endregion
    #endregion
}
