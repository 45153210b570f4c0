using System.Windows;

namespace Ixrano.VCIConfigurator.Application.View
{
    /// <summary>
    /// Asks for the next VCI before the sequence starts again.
    /// </summary>
    public partial class ConnectNewVCIDialog : Window
    {
        public ConnectNewVCIDialog()
        {
            InitializeComponent();
        }
    }
}
