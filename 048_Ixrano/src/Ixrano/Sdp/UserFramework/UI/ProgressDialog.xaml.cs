using System.Windows;
using System.Windows.SDP3Extensions;

namespace Ixrano.Sdp.UserFramework.UI
{
    /// <summary>
    /// Modal progress window with a label, a sub label and a progress bar. The user can only close it with the
    /// OK or Cancel button once the owner makes one visible; the owner closes it with ForceClose.
    /// </summary>
    public partial class ProgressDialog : Window
    {
        public ProgressDialog()
        {
            InitializeComponent();
            string okText = UIResources.Get<string>("UserFramework", "OkButtonText");
            string cancelText = UIResources.Get<string>("UserFramework", "CancelButtonText");
            if (okText != null)
            {
                _okButton.Content = okText;
            }
            if (cancelText != null)
            {
                _cancelButton.Content = cancelText;
            }
            WindowBehaviours.SetCanClose(this, false);
        }

        public string Label
        {
            get { return _label.Text; }
            set { _label.Text = value; }
        }

        public string SubLabel
        {
            get { return _subLabel.Text; }
            set { _subLabel.Text = value; }
        }

        public Visibility SubLabelVisibility
        {
            get { return _subLabel.Visibility; }
            set { _subLabel.Visibility = value; }
        }

        public double Progress
        {
            get { return _progressBar.Value; }
            set { _progressBar.Value = value; }
        }

        public Visibility OkButtonVisibility
        {
            get { return _okButton.Visibility; }
            set { _okButton.Visibility = value; }
        }

        public Visibility CancelButtonVisibility
        {
            get { return _cancelButton.Visibility; }
            set { _cancelButton.Visibility = value; }
        }

        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            this.ForceClose();
        }
    }
}
