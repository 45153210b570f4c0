/*
 * Dialog for editing the new values of an ECU's properties. Init must run before the dialog is
 * shown: it supplies the server and the property list and binds the window to itself. OK writes
 * the values and asks the server to adjust, and Cancel reverts them.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.Product.Facade;

namespace Ixrano.Sdp.ECU.UI
{
    /// <summary>
    /// Edits the new values of an ECU's properties; OK writes them and adjusts the product,
    /// Cancel puts the edits back.
    /// </summary>
    public partial class EcuPropertiesChange : Window
    {
        private ISdpServer _sdpServer;

        public EcuPropertiesChange()
        {
            InitializeComponent();
            // An owned window stays above the main window and is closed when the main window
            // closes.
            Owner = System.Windows.Application.Current.MainWindow;
        }

        public ObservableCollection<object> Properties { get; private set; }

        public void Init(ISdpServer sdpServer, ObservableCollection<object> properties, object selectedItem)
        {
            _sdpServer = sdpServer;
            Properties = properties;
            DataContext = this;
            _propertyList.SelectedItem = selectedItem;
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            AdjustProperties adjustProperties = new AdjustProperties();
            // If the user declines, nothing is written and the dialog stays open.
            if (!adjustProperties.AskUser())
            {
                return;
            }

            // OfType skips list entries that are not Property objects.
            foreach (Property property in Properties.OfType<Property>())
            {
                property.SetValue();
            }

            // Only a successful adjustment marks the properties and closes the dialog with true;
            // otherwise the dialog stays open.
            if (adjustProperties.Perform(_sdpServer) == PropertyResult.Succeded)
            {
                foreach (Property property in Properties.OfType<Property>())
                {
                    property.SetPropertyStatus();
                }
                DialogResult = true;
            }
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            foreach (Property property in Properties.OfType<Property>())
            {
                property.Revert();
            }
            DialogResult = false;
        }
    }
}
