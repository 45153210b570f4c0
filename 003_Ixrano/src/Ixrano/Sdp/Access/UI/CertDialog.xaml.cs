/*
 * Lets the user pick one certificate from the wrapper's Certificates list and writes the choice
 * back to that same wrapper as CurrentCertificate. Initialize must supply a
 * ConnectionHandlerWrapper before the window loads, because the Loaded and OK handlers read
 * Wrapper directly.
 */
using System.ComponentModel;
using System.Windows;
using Ixrano.Sdp.Access.User;
using Ixrano.Sdp.UserFramework;

namespace Ixrano.Sdp.Access.UI
{
    public partial class CertDialog : IView
    {
        public static readonly DependencyProperty WrapperProperty =
            DependencyProperty.Register("Wrapper", typeof (ConnectionHandlerWrapper), typeof (CertDialog),
                                        new PropertyMetadata(null));

        public ConnectionHandlerWrapper Wrapper
        {
            get { return (ConnectionHandlerWrapper) GetValue(WrapperProperty); }
            set { SetValue(WrapperProperty, value); }
        }

        public void Initialize(IModelWrapper wrapper)
        {
            Wrapper = wrapper as ConnectionHandlerWrapper;
        }

        public void ModelLoaded()
        {
        }

        public void ViewClosing()
        {
        }

        public CertDialog()
        {
            InitializeComponent();
        }

        private void OKButtonToDialog(object sender, RoutedEventArgs e)
        {
            // SelectedItem is cast with as, so an empty selection or a non-Certificate item stores
            // null.
            Wrapper.CurrentCertificate = CertificateComboBox.SelectedItem as Certificate;
            DialogResult = true;
        }

        private void loginCertDialog_Loaded(object sender, RoutedEventArgs e)
        {
            if (Wrapper.Certificates.Count > 0)
            {
                // Preselects the first certificate so OK has a value; an empty list leaves nothing
                // selected.
                CertificateComboBox.SelectedIndex = 0;
            }
        }

        private void loginCertDialog_Closing(object sender, CancelEventArgs e)
        {
            // Closing is cancelled unless DialogResult is true, so the OK path is the only way to
            // close the dialog.
            e.Cancel = !(DialogResult.HasValue && DialogResult.Value);
        }
    }
}
