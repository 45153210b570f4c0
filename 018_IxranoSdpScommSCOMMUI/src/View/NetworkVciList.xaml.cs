using System.Windows.Controls;
using Ixrano.Sdp.LogHandler;

namespace Ixrano.Sdp.Scomm.SCOMMUI.View
{
    /// <summary>
    /// Window for choosing VCI among available network VCI:s
    /// </summary>
    public partial class NetworkVciList
    {
        /// <summary>
        /// Code-behind only; the list layout is defined in XAML.
        /// </summary>
        public NetworkVciList()
        {
            InitializeComponent();
        }
    }
}
