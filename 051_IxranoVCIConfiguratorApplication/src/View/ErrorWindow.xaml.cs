using System.Windows;

namespace Ixrano.VCIConfigurator.Application.View
{
    /// <summary>
    /// Tells that the configuration sequence stopped on an error; the application closes after it.
    /// </summary>
    public partial class ErrorWindow : Window
    {
        public ErrorWindow()
        {
            InitializeComponent();
        }
    }
}
