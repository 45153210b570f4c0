/*
 * Settings page hosted in a window: a checkbox unmasks the password field, Cancel closes the host
 * window with a false result only after a confirmation dialog, and loading sets the window's
 * minimum size from this control's own.
 */
namespace Ixrano.VCIConfigurator.Application.View
{
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    /// <summary>
    /// Interaction logic for SettingsMain.xaml
    /// </summary>
    public partial class SettingsMain : UserControl
    {
        /// <summary>
        /// Holds the main window.
        /// </summary>
        private Window _window;

        /// <summary>
        /// Initializes a new instance of the SettingsMain class.
        /// </summary>
        public SettingsMain()
        {
            InitializeComponent();
        }

        private void CheckBoxShowPassword_Toggle(object sender, RoutedEventArgs e)
        {
            // IsChecked is nullable, so an indeterminate (null) state counts as unchecked and
            // keeps the password masked.
            PasswordBox.IsPassword = !(CheckBoxShowPassword.IsChecked == true);
        }

        private void ButtonCancelClicked(object sender, RoutedEventArgs e)
        {
            ConfirmExitDialog exitDialog = new ConfirmExitDialog();
            exitDialog.Owner = _window;
            if (exitDialog.ShowDialog() == true)
            {
                Window.GetWindow(this).DialogResult = false;
            }
        }

        private void FinishedLoading(object sender, RoutedEventArgs e)
        {
            _window = Window.GetWindow(this);
            // The binding source is a number computed once here, so a MinHeight of 300 gives the
            // window 350, and later changes to this control's minimums are not picked up.
            _window.SetBinding(FrameworkElement.MinHeightProperty, new Binding { Source = this.MinHeight + 50 });
            _window.SetBinding(FrameworkElement.MinWidthProperty, new Binding { Source = this.MinWidth + 100 });
        }
    }
}
