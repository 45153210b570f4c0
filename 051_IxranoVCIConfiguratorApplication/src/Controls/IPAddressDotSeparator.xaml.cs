/*
 * Code-behind for a TextBlock-derived control whose constructor only loads its XAML-defined
 * content through InitializeComponent.
 */
using System.Windows.Controls;

namespace Ixrano.VCIConfigurator.Application.Controls
{
    /// <summary>
    /// Interaction logic for IPAddressDotSeparator.xaml
    /// </summary>
    public partial class IPAddressDotSeparator : TextBlock
    {
        public IPAddressDotSeparator()
        {
            InitializeComponent();

        }
    }
}
