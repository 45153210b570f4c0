/*
 * Lists product rebuild items from a ProgramRebuildModelWrapper and lets the user run a local
 * rebuild for one of them. Initialize must come first: it stores the wrapper and copies localized
 * texts into its message properties. ModelLoaded then binds the list to RebuildItemList, sorted by
 * NamePresentation, and appends the SOPS name to its label. Selecting an item shows its Info as
 * HTML; the rebuild button or a double-click opens a modal RebuildDialog for that item's property
 * list, and another button saves SOPS through SopsUtility.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.SDP3Extensions;
using System.Windows.Input;
using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.UserFramework;


namespace Ixrano.Sdp.Product.UI
{
    /// <summary>
    /// Interaction logic for ProgramRebuildLocal.xaml
    /// </summary>
    public partial class ProgramRebuildLocal : UserControl, IView
    {
        /// <summary>
        /// Set in Initialize; ModelLoaded and the rebuild dialog read it, so Initialize has to run
        /// before them.
        /// </summary>
        ProgramRebuildModelWrapper _wrapper = null;

        public ProgramRebuildLocal()
        {
            this.InitializeComponent();
        }

        #region SDA IView interface
        public void Initialize(IModelWrapper wrapper)
        {
            _wrapper = wrapper as ProgramRebuildModelWrapper;
            // Each line copies one text, looked up by resource key, into a wrapper property.
            _wrapper.RebuildProductHdr = ProductUIResources.GetResourceText("RebuildProductHdr");
            _wrapper.OkButtonText = ProductUIResources.GetResourceText("OKButtonText");
            _wrapper.WritePropertiesFailedMsg = ProductUIResources.GetResourceText("WritePropertiesFailedMsg");
            _wrapper.ReadPropertiesFailedMsg = ProductUIResources.GetResourceText("ReadPropertiesFailedMsg");
            _wrapper.WriteProdSpecPrimFailedMsg = ProductUIResources.GetResourceText("WriteProdSpecPrimFailedMsg");
            _wrapper.WriteProdSpecSecFailedMsg = ProductUIResources.GetResourceText("WriteProdSpecSecFailedMsg");
            _wrapper.RebuildProductSuccessHeader = ProductUIResources.GetResourceText("RebuildProductSuccessHeader");
            _wrapper.RebuildReadFromECUsMsg = ProductUIResources.GetResourceText("RebuildReadFromECUsMsg");
            _wrapper.AffectedECUsNotContactableMsg = ProductUIResources.GetResourceText("AffectedECUsNotContactableMsg");
            // The key carries the "_inRebuild" suffix and differs from the property name.
            _wrapper.CallToProductFailedMsg = ProductUIResources.GetResourceText("CallToProductFailedMsg_inRebuild");
            _wrapper.SopsHolderNoAnswerMsg = ProductUIResources.GetResourceText("SopsHolderNoAnswerMsg");
            _wrapper.RebuildWritingToECUsMsg = ProductUIResources.GetResourceText("RebuildWritingToECUsMsg");
            _wrapper.WriteSopsMsg = ProductUIResources.GetResourceText("WriteSopsMsg");
            _wrapper.NoParamResetMsg  = ProductUIResources.GetResourceText("NoParamResetMsg");
            _wrapper.RebuildCompletedTopDialog = ProductUIResources.GetResourceText("RebuildCompletedTopDialog");
            // These two reuse the keys of RebuildWritingToECUsMsg and RebuildReadFromECUsMsg, so
            // each pair holds the same text.
            _wrapper.WriteToECUMsg = ProductUIResources.GetResourceText("RebuildWritingToECUsMsg");
            _wrapper.ReadFromECUMsg = ProductUIResources.GetResourceText("RebuildReadFromECUsMsg");
            _wrapper.OldValueMsg = ProductUIResources.GetResourceText("OldValueMsg");
            _wrapper.LocalRebuildHeader = ProductUIResources.GetResourceText("LocalRebuildHeader");
            _wrapper.RebuildDoneMessage = ProductUIResources.GetResourceText("RebuildDoneMessage");
                    
        }

        public void ModelLoaded()
        {
            _LocalRebuildList.ItemsSource = _wrapper.RebuildItemList;
            // The sort applies to the items view, so index 0 is the first name in order: with
            // names "Beta" and "Alpha", "Alpha" is shown and selected first.
            _LocalRebuildList.Items.SortDescriptions.Add(new SortDescription("NamePresentation", ListSortDirection.Ascending));

            // Appends to whatever text the label already has, so each call adds the name again.
            _SOPSLabel.Text       += " "+_wrapper.SopsName;
        }
        #endregion

        /// <summary>
        /// Preselects the first sorted item when the list isn't empty, so the rebuild button has a
        /// selection to act on.
        /// </summary>
        private void LocalRebuild_Load(object sender, RoutedEventArgs e)
        {
            if (_LocalRebuildList.Items.Count > 0)
            {
                _LocalRebuildList.SelectedIndex = 0;
            }
        }

        public void ViewClosing()
        {
        }

        private void PerformRebuildButton_Click(object sender, RoutedEventArgs e)
        {
            // Null when nothing is selected, in which case showLocalRebuildDialog does nothing.
            RebuildItem rebuildItem = _LocalRebuildList.SelectedItem as RebuildItem;
            showLocalRebuildDialog(rebuildItem);
        }

        private void SaveSopsButton_Click(object sender, RoutedEventArgs e)
        {
            SopsUtility.SaveSops(ProductUIResources.GetResourceText("RebuildProductHdr"));
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender != null)
            {
                ListView listView = sender as ListView;
                // An empty list or a selection that isn't a RebuildItem leaves the browser content
                // unchanged.
                if (listView != null && listView.Items.Count > 0)
                {
                    RebuildItem item = listView.SelectedItem as RebuildItem;
                    if (item != null)
                    {
                        _webBrowser.TryParseHTML(item.Info, false);
                    }
                }
            }
        }

        private void OnDoubleClicked(object sender, MouseButtonEventArgs e)
        {
            ListView listView = sender as ListView;
            // A double-click with no RebuildItem selected is ignored.
            if (listView != null && listView.SelectedItem != null && listView.SelectedItem is RebuildItem)
            {
                RebuildItem selectedItem = listView.SelectedItem as RebuildItem;
                showLocalRebuildDialog(selectedItem);
            }
        }

        /// <summary>
        /// Shows the local rebuild dialog for the provided rebuild item
        /// </summary>
        /// <param name="rebuildItem"></param>
        private void showLocalRebuildDialog(RebuildItem rebuildItem)
        {
            if (rebuildItem != null)
            {
                // GetProductRebuildItems is called on the wrapper before each dialog opens; the
                // dialog gets the wrapper and the item's PropertyList, and ShowDialog blocks until
                // it closes.
                _wrapper.GetProductRebuildItems();
                RebuildDialog rebuildAnimationDialog = new RebuildDialog(_wrapper, rebuildItem.PropertyList);
                rebuildAnimationDialog.Title = rebuildItem.NamePresentation;
                rebuildAnimationDialog.Owner = System.Windows.Application.Current.MainWindow;
                rebuildAnimationDialog.ShowDialog();     
            }            
        }


    }
}
