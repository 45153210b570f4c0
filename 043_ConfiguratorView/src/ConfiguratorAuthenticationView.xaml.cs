using System.Windows;
using System.Windows.Controls;

namespace Configurator.View
{
    /// <summary>
    /// This is the code-behind for ConfiguratorAuthenticationView.xaml.
    /// </summary>
    public partial class ConfiguratorAuthenticationView : UserControl
    {
        public ConfiguratorAuthenticationView()
        {
            // Loads the bundled markup layout, which also assigns the named control fields.
            InitializeComponent();
        }
    }
}
