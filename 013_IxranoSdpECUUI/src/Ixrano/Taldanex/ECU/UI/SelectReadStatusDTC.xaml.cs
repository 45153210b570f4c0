/*
 * Shows a dialog for picking a DTC name from a combo box and publishes the chosen string on the
 * event broker under "ECU.DTCName". When the window loads, the first entry is preselected.
 * Clicking Next closes the window and then raises the event.
 */
using System.Windows;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.UserFramework.UI;
using System.Windows.Controls;
using Ixrano.Sdp.EventBroker;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;

namespace Ixrano.Taldanex.ECU.UI
{
    /// <summary>
    /// Interaction logic for SelectReadStatusDTC.xaml
    /// </summary>
    public partial class SelectReadStatusDTC : Window, IView
    {
        public SelectReadStatusDTC()
        {
            InitializeComponent();
        }

        #region IView Members

        public void Initialize(IModelWrapper wrapper)
        {
        }

        public void ViewClosing()
        {

        }

        public void ModelLoaded()
        {
        }

        #endregion

        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            // SelectedItem is null when nothing is selected, so the cast gives null; an item that
            // is not a string would throw here.
            string selectedItem = (string)DTCCombo.SelectedItem;

            if (string.IsNullOrEmpty(selectedItem))
                return;

            Close();

            // The window is already closed when the event is raised, so handlers run after this
            // dialog is gone.
            EventManager.Invoke("ECU.DTCName", this, new GenericEventArgs<string>(selectedItem));
        }

        #region Properties

        public double MonitorDependentWidth
        {
            get
            {
                // For example, a monitor 1920 pixels wide gives 960.
                return WindowHelper.GetScreenResolutionOfCurrentMonitor(Application.Current.MainWindow).Width * 0.5;
            }
        }

        #endregion

        private void _SelectReadStatusDTC_Loaded(object sender, RoutedEventArgs e)
        {
            // Preselecting the first entry lets Next work without a manual pick; an empty list
            // leaves nothing selected, and Next then returns early.
            if (DTCCombo.Items.Count > 0)
            {
                DTCCombo.SelectedIndex = 0;
            }
        }
    }
}
