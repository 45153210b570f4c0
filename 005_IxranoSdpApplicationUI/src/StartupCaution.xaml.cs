/*
 * A caution window implementing IView that keeps the model wrapper it is given. Its user-manual
 * button handler tries to open usermanual.pdf, shows an informational box naming that file when
 * opening fails, and then closes the window with a true dialog result.
 */
using System.Windows;
using System.Windows.Controls;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.UserFramework.UI;
using Ixrano.Sdp.Application.User;

namespace Ixrano.Sdp.Application.UI
{
    /// <summary>
    /// Interaction logic for StartupCaution.xaml
    /// </summary>
    public partial class StartupCaution : Window, IView
    {
        #region Private Properties
        private ApplicationModelWrapper _wrapper;
        #endregion

        #region Constructor
        public StartupCaution()
        {
            InitializeComponent();
        }
        #endregion

        #region IView implementation
        public void Initialize(IModelWrapper wrapper)
        {
            // The as cast leaves _wrapper null when the wrapper passed in is not an
            // ApplicationModelWrapper.
            _wrapper = wrapper as ApplicationModelWrapper;
        }
        public void ModelLoaded() { }

        public void ViewClosing() { }
        #endregion

        #region Eventhandlers
        public void UserManualButton(object sender, RoutedEventArgs e)
        {
            if (!StartApplication.OpenDocument("usermanual.pdf"))
            {
                string header = UIResources.Get<string>("Application", "HeaderForAdobe");
                string message = UIResources.Get<string>("Application", "MessageForAdobe");
                message += " usermanual.pdf";
                ExtendedMessageBox box = new ExtendedMessageBox();
                box.Show(message, header, ExtendedMessageBoxButton.OK, ExtendedMessageBoxImage.Information);
            }
            // This runs whether or not the document opened, so the dialog ends with true either
            // way.
            DialogResult = true;
        }
        #endregion
    }
}
