/*
 * Collects the current password and a new password typed twice, then hands all three to the
 * ConnectionHandlerWrapper given to Initialize as one Credentials object. Each PasswordChanged
 * handler reruns ValidateInput, so the OK button stays enabled only while the current input passes
 * the Credentials checks.
 */
using System.Windows.Controls;
using Ixrano.Sdp.Access.User;
using Ixrano.Sdp.UserFramework;
namespace Ixrano.Sdp.Access.UI
{
    public partial class ChangePasswordDialog : IView
    {
        private ConnectionHandlerWrapper _wrapper;
        public void Initialize(IModelWrapper wrapper)
        {
            _wrapper = wrapper as ConnectionHandlerWrapper;
        }
        public void ModelLoaded()
        {
        }
        public void ViewClosing()
        {
        }

        public ChangePasswordDialog()
        {
            InitializeComponent();
        }

        private void ValidateInput()
        {
            // Both checks must pass; the new and confirmed passwords are judged together by
            // IsValidNewPasswords.
            if (Credentials.IsValidPassword(oldPassword.Password) && Credentials.IsValidNewPasswords(newPassword.Password, newConfirmedPassword.Password) )
                OKButton.IsEnabled = true;
            else
                OKButton.IsEnabled = false;
        }

        private void OKButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Credentials creds = new Credentials();
            creds.CurrentPassword = oldPassword.Password;
            creds.NewPassword = newPassword.Password;
            creds.NewConfirmedPassword = newConfirmedPassword.Password;
            // Requires Initialize to have received a ConnectionHandlerWrapper, since _wrapper is
            // used here without a check.
            _wrapper.CurrentCredentials = creds;
            // Setting DialogResult to true closes the dialog with a positive result.
            DialogResult = true;
        }

        private void oldPassword_PasswordChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            ValidateInput();
        }

        private void newPassword_PasswordChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            ValidateInput();
        }

        private void newConfirmedPassword_PasswordChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            ValidateInput();
        }
    }
}
