/*
 * Collects a user name and password, keeps OK enabled only while Credentials accepts both, and
 * stores them on the wrapper as CurrentCredentials when OK is pressed.
 */
using System.Windows.Controls;
using Ixrano.Sdp.Access.User;
using Ixrano.Sdp.UserFramework;
namespace Ixrano.Sdp.Access.UI
{
    public partial class LoginDialog : IView
    {
        private ConnectionHandlerWrapper _wrapper;
        public void Initialize(IModelWrapper wrapper)
        {
            _wrapper = wrapper as ConnectionHandlerWrapper;
            // The error message shows whenever LoginAttempts is nonzero: a count of 0 leaves it
            // hidden, while 1 shows it.
            if (_wrapper.LoginAttempts != 0) ErrorMsg.Visibility = System.Windows.Visibility.Visible;
        }
        public void ModelLoaded()
        {
        }
        public void ViewClosing()
        {
        }

        public LoginDialog()
        {
            InitializeComponent();
        }

        private void ValidateInput()
        {
            // Runs on every user name or password change, so the OK button always reflects the
            // current input.
            if (Credentials.IsValidUserName(userName.Text) && Credentials.IsValidPassword(password.Password))
                OKButton.IsEnabled = true;
            else
                OKButton.IsEnabled = false;
        }

        private void OKButtonToDialog(object sender, System.Windows.RoutedEventArgs e)
        {
            Credentials creds = new Credentials();
            creds.UserName = userName.Text;
            creds.CurrentPassword = password.Password;
            // Only UserName and CurrentPassword are set; the new-password fields keep their
            // defaults.
            _wrapper.CurrentCredentials = creds;
            DialogResult = true;
        }

        private void userName_TextChanged(object sender, TextChangedEventArgs e)
        {
            ValidateInput();
        }

        private void password_Changed(object sender, System.Windows.RoutedEventArgs e)
        {
            ValidateInput();
        }
    }
}
