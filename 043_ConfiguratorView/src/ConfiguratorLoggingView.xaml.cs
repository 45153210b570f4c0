using System.Windows;
using System.Windows.Controls;

namespace Configurator.View
{
    /// <summary>
    /// This is the code-behind for ConfiguratorLoggingView.xaml.
    /// </summary>
    public partial class ConfiguratorLoggingView : UserControl
    {
        public ConfiguratorLoggingView()
        {
            // Builds the layout from the bundled markup; named controls are unset before this
            // call.
            InitializeComponent();
        }
    }
}
