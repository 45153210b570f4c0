/*
 * Shows the product tree bound to a FunctionalNavigatorModelWrapper and forwards tree selection
 * changes to that wrapper. After each DTC read or erase event it rebuilds the product and
 * re-selects the item that was selected before. It also finds items by id for the navigation
 * framework and publishes the selected item's path when the tree's visibility changes. Initialize
 * must run first, because every later handler uses the wrapper, and ViewClosing removes the two
 * subscriptions that Initialize adds.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ixrano.Sdp.EventBroker;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;
using Ixrano.Sdp.NavigationFramework;
using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.UserFramework.UI;
using System.Collections.ObjectModel;
using System.Text;

namespace Ixrano.Sdp.Product.UI
{
    public partial class functionalNavigator : System.Windows.Controls.UserControl, IView, INavigationFind
    {
        private FunctionalNavigatorModelWrapper _wrapper;

        public functionalNavigator()
        {
            InitializeComponent();
        }

        # region Implementation of IView

        public void Initialize(IModelWrapper wrapper)
        {
            // The cast gives null for any other wrapper type, and every handler below then
            // dereferences _wrapper.
            _wrapper = wrapper as FunctionalNavigatorModelWrapper;

            functionalTreeview.DataContext = _wrapper;

            HierarchicalDataTemplate itemDataTemplate = this.Resources["ItemDataTemplate"] as HierarchicalDataTemplate;
            functionalTreeview.ItemTemplate = itemDataTemplate;

            ///Listen for DTC changes
            EventManager.Event<GenericEventArgs<string>>("ECU.ReadDTCDone").Activated += OnDTCReadDone;
            EventManager.Event<GenericEventArgs<string>>("ECU.EraseDTCDone").Activated += OnDTCErasedDone;
        }

        public void ModelLoaded()
        {
            // The DTC lists' circuit navigations select their item in the product's navigator
            Navigator.RegisterService("circuit", this);
        }

        /// <summary>
        /// These removals must name the same event keys and handlers as Initialize, or the DTC
        /// handlers stay attached after the view closes.
        /// </summary>
        public void ViewClosing()
        {
            ///Remove the subscriptions on DTC changes
            EventManager.Event<GenericEventArgs<string>>("ECU.ReadDTCDone").Activated -= OnDTCReadDone;
            EventManager.Event<GenericEventArgs<string>>("ECU.EraseDTCDone").Activated -= OnDTCErasedDone;
        }

        #endregion

        #region NavigationFramework.INavigationFind

        void OnDTCErasedDone(object sender, GenericEventArgs<string> e)
        {
            OnDTCChange(sender, e);
        } 

        void OnDTCReadDone(object sender, GenericEventArgs<string> e)
        {
            OnDTCChange(sender, e);
        }

        /// <summary>
        /// Both DTC events share this handler, so a read and an erase refresh the tree the same
        /// way.
        /// </summary>
        void OnDTCChange(object sender, GenericEventArgs<string> e)
        {
            ///Save the current selected item as we will need it to re-select once we have refreshed the Navigator
            ItemData oldItem = functionalTreeview.SelectedItem as ItemData;

            // The selection is captured before this call because rebuilding the product replaces
            // the tree's items.
            _wrapper.RefreshProduct();

            if (functionalTreeview != null && oldItem != null)
            {
                ///Select the item in the Navigator with respect to the saved item
                TreeViewHelper.SelectItem(functionalTreeview, oldItem);

                ///Because the current selected item was sent in as the new item we need
                ///to send in some dummy values for the selected item changed event which will pick
                ///update the new selected item in the OptionPanel from the Navigator
                ItemData newItem = new ItemData();
                // The argument order matches TreeView_SelectedItemChanged, which passes the
                // previous item first and the current item second, so the saved item arrives as
                // the current selection.
                _wrapper.SelectedItemChanged(newItem, oldItem);
            }
        }

        /// <summary>
        /// Only id is used for the lookup. When no item matches, null is passed on to the selection
        /// helper.
        /// </summary>
        public void SelectControlItem(string name, string id)
        {
            ItemData item = FindItemData(_wrapper.Items, id);
            TreeViewHelper.SelectItem(functionalTreeview, item);
        }

        /// <summary>
        /// Searches depth-first and returns the first item whose Id matches, checking a node before
        /// its children. For roots A(children A1, A2) and B, looking up A2's id visits A, A1, A2
        /// and stops there without reaching B. Returns null when nothing matches.
        /// </summary>
        private ItemData FindItemData(ObservableCollection<ItemData> collection, string id)
        {
            foreach (ItemData itemData in collection)
            {
                if (itemData.Id == id)
                {
                    return itemData;
                }
                else
                {
                    if (itemData.Items.Count > 0)
                    {
                        ItemData result = FindItemData(itemData.Items, id);
                        if (result != null) return result;                   
                    }
                }
            }
            return null;
        }

        #endregion

        /// <summary>
        /// On load, when the tree is visible, nothing is selected and there are items, the first
        /// root is selected and expanded.
        /// </summary>
        private void OnLoad(object sender, RoutedEventArgs e)
        {
            if (functionalTreeview.IsVisible && functionalTreeview.SelectedItem == null && _wrapper.Items.Count > 0)
            {
                ItemData itemData = _wrapper.Items[0];

                // ContainerFromItem gives null while the item's TreeViewItem has not been
                // generated yet, and in that case nothing is selected.
                TreeViewItem item = functionalTreeview.ItemContainerGenerator.ContainerFromItem(itemData) as TreeViewItem;
                if (item != null)
                {
                    item.IsSelected = true;
                    item.IsExpanded = true;
                }
            }
        }

        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            ItemData oldValue = e.OldValue as ItemData;
            ItemData newValue = e.NewValue as ItemData;

            // 
            // The code is used to set busyindicator
            //
            Cursor cursor = Mouse.OverrideCursor;
            // The previous override cursor is saved so that the finally block restores it even
            // when the wrapper throws.
            Mouse.OverrideCursor = Cursors.AppStarting;

            try
            {
                _wrapper.SelectedItemChanged(oldValue, newValue);
            }
            finally
            {
                Mouse.OverrideCursor = cursor;
            }
        }

        private void TreeItem_SaveInfo(object sender, RoutedEventArgs e)
        {
            _wrapper.SaveInfo();
        }

        private void TreeItem_PrintInfo(object sender, RoutedEventArgs e)
        {
            _wrapper.PrintInfo();
        }

        /// <summary>
        /// Publishes the selected item's path joined by " / ". A path of ["Engine", "ECU"] becomes
        /// "Engine / ECU". An empty string is published when the tree is hidden or nothing is
        /// selected.
        /// </summary>
        private void FunctionalTreeview_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            StringBuilder infomation = new StringBuilder("");

            if (functionalTreeview.IsVisible && functionalTreeview.SelectedItem != null)
            {
                ItemData itemData = functionalTreeview.SelectedItem as ItemData;
                for (int i = 0; i < itemData.Path.Count; i++)
                {
                    infomation.Append(itemData.Path[i]);
                    // Stopping at the last element keeps a separator off the end of the text.
                    if (i == itemData.Path.Count - 1)
                    {
                        break;
                    }
                    infomation.Append(" / ");
                }
            }
            EventManager.Invoke("Product.NavigationPath", this, new GenericEventArgs<string>(infomation.ToString()));
        }
    }
}
