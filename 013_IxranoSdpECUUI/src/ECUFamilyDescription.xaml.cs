/*
 * Shows the selected ECU family's description as HTML in the Description control. After
 * ModelLoaded, the view listens for the broker event "Product.ECUFamilySelectionChanged". Each
 * notification goes to the wrapper, which returns an ECUFamilyInfo. Its purpose and explanation
 * sections become headed HTML that the control parses. ViewClosing removes the listener.
 * Initialize must run before any selection event, because the handler uses the stored wrapper.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.SDP3Extensions;

using Ixrano.Sdp.ECU.User;
using Ixrano.Sdp.UserFramework;

using Ixrano.Sdp.EventBroker;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;

namespace Ixrano.Sdp.ECU.UI
{
    /// <summary>
    /// Interaction logic for ECUFamilyDescription.xaml
    /// </summary>
    public partial class ECUFamilyDescription : UserControl, IView
    {
        /// <summary>
        /// Set by Initialize with "as", so it is null when the wrapper passed in is of another
        /// type.
        /// </summary>
        private ECUFamilyDescModelWrapper _wrapper;

        public ECUFamilyDescription()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Activate to selector changed event in EventBroker.
        /// </summary>
        private void SubscribeForExternalEvents()
        {
         // Added by event name here and removed by the same name in UnsubscribeForExternalEvents,
         // so the two names must stay identical.
         EventManager.Event<GenericEventArgs<IntPtr>>("Product.ECUFamilySelectionChanged").Activated += ECUSelectionChanged;
      }

        /// <summary>
        /// Deactivate to selected changed event in EventBroker
        /// </summary>
        private void UnsubscribeForExternalEvents()
        {
          EventManager.Event<GenericEventArgs<IntPtr>>("Product.ECUFamilySelectionChanged").Activated -= ECUSelectionChanged;
        }

        /// <summary>
        /// Shows ECU description.
        /// </summary>
        /// <param name="ecuInfo">ECU information</param>
        private void ShowECUInfo(ECUFamilyInfo ecuInfo)
        {
            StringBuilder paragraphs = new StringBuilder();
            // text length is checked for nullity
            AppendFormat(paragraphs, ecuInfo.PurposeText, ecuInfo.PurposePresentation);
            AppendFormat(paragraphs, ecuInfo.ExplanationText, ecuInfo.ExplanationPresentation);
            // Runs even when both sections were skipped, so an empty string is passed.
            Description.TryParseHTML(paragraphs.ToString(), false);
        }

        /// <summary>
        /// Appends to paragraphs
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="text"></param>
        /// <param name="value"></param>
        private void AppendFormat(StringBuilder sb, string text, string value)
        {
            // A section is dropped only when heading and body are both empty. For example, text
            // "Purpose" with a null value still yields "<h1>Purpose</h1>".
            if (string.IsNullOrEmpty(text) && 
                string.IsNullOrEmpty(value))
            {
                return;
            }

            // The value is inserted as-is after the heading, so any markup it holds reaches the
            // HTML parser.
            sb.AppendFormat("<h1>{0}</h1>{1}", text, value);
        }
       
        #region IView Members

        public void Initialize(IModelWrapper wrapper)
        {
            _wrapper = wrapper as ECUFamilyDescModelWrapper;
        }

        public void ModelLoaded()
        {
            SubscribeForExternalEvents();
      }

        public void ViewClosing()
        {
		UnsubscribeForExternalEvents();
        }

        #endregion

        private void ECUFamilyDescription_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void ECUFamilyDescription_Unloaded(object sender, RoutedEventArgs e)
        {

        }

        private void ECUSelectionChanged(object sender, GenericEventArgs<IntPtr> e)
        {
            // The wrapper turns the sender and the IntPtr payload into the info that is displayed.
            ECUFamilyInfo ecuInfo = _wrapper.ECUFamilySelectionChanged(sender, e);
            // Show ECU description
            ShowECUInfo(ecuInfo);
        }

    }
}
