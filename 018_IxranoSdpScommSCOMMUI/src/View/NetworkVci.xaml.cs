using System.Windows.Controls;

namespace Ixrano.Sdp.Scomm.SCOMMUI.View
{
    /// <summary>
    /// Interaction logic for xaml
    /// </summary>
    public partial class NetworkVci
    {
        /// <summary>
        /// Code-behind only; the layout is defined in XAML.
        /// </summary>
        public NetworkVci()
        {
            InitializeComponent();
        }
    }
}
