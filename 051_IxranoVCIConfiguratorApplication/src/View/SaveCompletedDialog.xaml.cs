using System.Windows;

namespace Ixrano.VCIConfigurator.Application.View
{
    /// <summary>
    /// Shown after a successful write: true goes on to the next VCI, false (Exit) ends the sequence.
    /// </summary>
    public partial class SaveCompletedDialog : Window
    {
        public SaveCompletedDialog()
        {
            InitializeComponent();
        }

        private void ButtonCommitClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
