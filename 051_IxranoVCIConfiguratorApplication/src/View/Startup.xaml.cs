using System;
using System.Windows;
using System.Windows.Controls;

namespace Ixrano.VCIConfigurator.Application.View
{
    /// <summary>
    /// This dialog asks the user to enter his password.
    /// </summary>
    public partial class Startup : UserControl
    {
        public Startup()
        {
            InitializeComponent();
        }

        /// <param name="sender">Object that triggered event.</param>
        /// <param name="e">Parameters related to event.</param>
        private void Loded(object sender, RoutedEventArgs e)
        {
            // Done on Loaded, once the box is shown, so typing goes straight to the password.
            TextBoxPassword.Focus();
        }

        private void ResetVCIClick(object sender, RoutedEventArgs e)
        {
            Window confirmResetVCI = new ConfirmResetVCIDialog();
            // The confirmation dialog shares this view's data context and is owned by the hosting
            // window, staying above it.
            confirmResetVCI.DataContext = DataContext;
            confirmResetVCI.Owner = Window.GetWindow(this);
            confirmResetVCI.ShowDialog();
        }


    }
}
