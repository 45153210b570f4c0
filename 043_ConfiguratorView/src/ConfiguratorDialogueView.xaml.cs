using System.Windows;
using System.Windows.Controls;

namespace Configurator.View
{
    /// <summary>
    /// This is the code-behind for ConfiguratorDialogueView.xaml.
    /// </summary>
    public partial class ConfiguratorDialogueView : UserControl
    {
        public ConfiguratorDialogueView()
        {
            // Loads the bundled markup, so any later constructor code can use its named controls.
            InitializeComponent();
        }
    }
}
