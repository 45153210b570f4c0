namespace Ixrano.VCIConfigurator.Application.View
{
    using System.Windows.Controls;
    using System.ComponentModel;
    using System.Windows;

    /// <summary>
    /// Interaction logic for summary page.
    /// </summary>
    public partial class Summary : UserControl
    {        
        /// <summary>
        /// Initializes a new instance of the <see cref="Summary" /> class.
        /// </summary>
        public Summary()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Vetoes the close while Cancel is disabled, so the page cannot be dismissed mid-write.
        /// </summary>
        private void Summary_Closing(object sender, CancelEventArgs e)
        {
            // A disabled Cancel button marks that closing is not allowed.
            if (!ButtonCancel.IsEnabled)
            {
                e.Cancel = true;
            }
        }
    }
}
