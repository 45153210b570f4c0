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
    /// Interaction logic for AdjustECU.xaml
    /// </summary>
    public partial class AdjustECU : System.Windows.Controls.UserControl, IView
    {
        /// <summary>
        /// Event that fires when a fingerprint should be made
        /// </summary>
        public static event EventHandler<GenericEventArgs<User.FingerPrint>> FingerPrintEvent;

        /// <summary>
        /// Constructor
        /// </summary>
        public AdjustECU()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Subscribe for events
        /// </summary>
        private void SubscribeForExternalEvents()
        {
            // Server selection changed
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.ServerSelectionChanged").Activated += ServerSelectionChanged;
        }

        /// <summary>
        /// Unsubscribe to events
        /// </summary>
        private void UnsubscribeForExternalEvents()
        {
            // Server selection changed
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.ServerSelectionChanged").Activated -= ServerSelectionChanged;
        }

        #region IView Members

        /// <summary>
        /// Initialization
        /// </summary>
        /// <param name="wrapper">The model wrapper ojbect</param>
        public void Initialize(IModelWrapper wrapper)
        {
            // The cast yields null for any other wrapper type, and the next line then throws.
            this.Wrapper = wrapper as AdjustECUModelWrapper;
            _PropertyList.ItemsSource = this.Wrapper.CurrentAdjustables;
        }

        /// <summary>
        /// Model loaded
        /// </summary>
        public void ModelLoaded()
        {
            // Subscribing here and unsubscribing in ViewClosing keeps the static event broker from
            // holding a closed view.
            SubscribeForExternalEvents();
        }

        /// <summary>
        /// Closing
        /// </summary>
        public void ViewClosing()
        {
            UnsubscribeForExternalEvents();
        }

        /// <summary>
        /// The model wrapper
        /// </summary>
        public AdjustECUModelWrapper Wrapper
        {
            get;
            set;
        }

        #endregion

        #region Event

        /// <summary>
        /// Handle a click event
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The routed event args</param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Button b = sender as Button;
            if (b == null)
            {
                return;
            }

            // Set the selected item
            Adjustable obj = b.DataContext as Adjustable;
            // Clicking the button inside a row does not necessarily select that row, so the row is
            // selected first; this raises PropertyList_SelectionChanged and fills the info pane
            // before any guide starts.
            _PropertyList.SelectedItem = obj;

            // Check if it is of calibration type
            Calibration cal = b.DataContext as Calibration;
            if (cal != null)
            {
                cal.startGuide();
            }
        }

        /// <summary>
        /// A selection changed event
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">Selection change event args</param>
        private void PropertyList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // This is null when the selection is cleared, for example when the item source is
            // replaced; the old text then stays shown.
            if (_PropertyList.SelectedItem != null)
            {
                StringBuilder htmlString = new StringBuilder();

                // Make the html string based on the type
                if (_PropertyList.SelectedItem is Calibration)
                {
                    Calibration item = _PropertyList.SelectedItem as Calibration;

                    // The values are inserted without escaping, so any markup characters in them
                    // are parsed as HTML.
                    htmlString.Append(String.Format("<h1>{0}</h1><div/>", item.NamePresentation));
                    htmlString.Append(String.Format("<p>{0}</p><div/>", item.Purpose));
                    htmlString.Append(String.Format("<p>{0}</p><div/>", item.Explanation));
                    htmlString.Append(String.Format("<p>{0}</p><div/>", item.Procedure));

                    if (FingerPrintEvent != null)
                    {
                        // Listeners get this control as sender and null event args, so no
                        // fingerprint object is passed; a handler that reads the args must expect
                        // null.
                        FingerPrintEvent(this, null);
                    }
                }

                // Only a Calibration adds text, so selecting any other Adjustable passes an empty
                // string here and clears the info pane.
                _EcuPropertyInfo.TryParseHTML(htmlString.ToString(), false);
            }
        }

        /// <summary>
        /// The ServerSelectionChanged event handling
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event argumens</param>
        private void ServerSelectionChanged(object sender, GenericEventArgs<IntPtr> e)
        {
            // Choosing another unit makes the shown calibration text stale, so the pane is
            // emptied.
            _EcuPropertyInfo.TryParseHTML(string.Empty, false);
        }

        #endregion
    }
}
