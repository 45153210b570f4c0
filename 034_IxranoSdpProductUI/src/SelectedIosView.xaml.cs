using System.Windows.Controls;

namespace Ixrano.Sdp.Product.UI
{
    /// <summary>
    /// The IOs selected for logging, shown in their own window.
    /// </summary>
    public partial class SelectedIosView : UserControl
    {
        public SelectedIosView()
        {
            InitializeComponent();
        }
    }
}
