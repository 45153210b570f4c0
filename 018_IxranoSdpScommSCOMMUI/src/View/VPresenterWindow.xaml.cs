using System.Windows;

namespace Ixrano.Sdp.Scomm.SCOMMUI.View
{
    public partial class VPresenterWindow : Window
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VPresenterWindow"/> class.
        /// </summary>
        public VPresenterWindow()
        {
            // Loads the XAML that names the window and its single ContentControl, which is where
            // the wizard content is placed.
            InitializeComponent();
        }
    }
}
