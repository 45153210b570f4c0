namespace Ixrano.VCIConfigurator.Application.View
{
    using System.Windows;

    /// <summary>
    /// Interaction logic for ConfirmExitDialog.xaml
    /// </summary>
    public partial class ConfirmExitDialog : Window
    {        
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfirmExitDialog" /> class.
        /// </summary>
        public ConfirmExitDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// OnClick event for the OK Button.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The RoutedEventArgs for the event.</param>
        private void ButtonCommitClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the modal dialog and makes ShowDialog return true;
            // Cancel is IsCancel, so it closes with false without any handler.
            DialogResult = true;
        }
    }
}
