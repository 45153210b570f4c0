/*
 * A window owned by the application's main window that passes its OK and Cancel clicks to the
 * product snapshot wrapper given in Initialize. Initialize must run before either button is
 * pressed, because both handlers call the wrapper.
 */
using System.Windows;
using System.Windows.Controls;
using Ixrano.Sdp.Job.User;
using Ixrano.Sdp.UserFramework;

namespace Ixrano.Sdp.Job.UI
{
    public partial class ProductSnapshotInformationDialog : Window, IView
    {
        ProductSnapshotModelWrapper _wrapper;

        public ProductSnapshotInformationDialog()
        {
            InitializeComponent();
            Owner = System.Windows.Application.Current.MainWindow;
        }

        public void Initialize(IModelWrapper wrapper)
        {
            _wrapper = wrapper as ProductSnapshotModelWrapper;
        }

        public void ModelLoaded()
        {
        }

        public void ViewClosing()
        {

        }

      
        private void OKButtonToModel(object sender, RoutedEventArgs e)
        {
            // OK closes the window before notifying the wrapper, while Cancel notifies the wrapper
            // first and closes afterwards.
            this.Close();
            _wrapper.ContinueProductSnapshotClicked();
        }

        private void CancelButtonToModel(object sender, RoutedEventArgs e)
        {
            _wrapper.CancelProductSnapshotClicked();
            this.Close();
        }
    }
}
