using System.Windows;

namespace Ixrano.VCIConfigurator.Application.View
{
    /// <summary>
    /// Its DataContext is the startup view model; Reset runs its ResetVCICommand and closes.
    /// </summary>
    public partial class ConfirmResetVCIDialog : Window
    {
        public ConfirmResetVCIDialog()
        {
            InitializeComponent();
        }

        private void ButtonCommitClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
