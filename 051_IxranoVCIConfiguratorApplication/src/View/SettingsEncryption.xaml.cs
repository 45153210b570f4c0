using System;
using System.Windows;
using System.Windows.Controls;

namespace Ixrano.VCIConfigurator.Application.View
{
    public partial class SettingsEncryption : UserControl
    {
        public SettingsEncryption()
        {
            // InitializeComponent creates the named controls from the XAML; until it runs, fields
            // such as WEPGrid are null.
            InitializeComponent();
        }

        /// <param name="sender">Object that triggered event.</param>
        /// <param name="e">Parameters related to event.</param>
        private void ComboBoxEncryptionModeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
    }
}
