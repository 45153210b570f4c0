using Ixrano.Sdp.LogHandler;
using System.Windows.Controls;

namespace Ixrano.Sdp.Scomm.SCOMMUI.View
{
    /// <summary>
    /// Interaction logic for xaml
    /// </summary>
    public partial class VciConnectionWizard
    {
        /// <summary>
        /// Code-behind only; the wizard content is defined in XAML.
        /// </summary>
        public VciConnectionWizard()
        {
            InitializeComponent();
        }
    }
}
