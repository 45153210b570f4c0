using System;
using System.Collections.ObjectModel;
using Ixrano.Sdp.EventBroker;

namespace Ixrano.Sdp.Product.User
{
    public partial class NavigatorModelWrapper
    {
        private ItemData _selectedItem;

        /// <summary>Raised with the newly selected item of the tree; the navigator model follows it.</summary>
        public event EventHandler<GenericEventArgs<ItemData>> SelectionChanged;

        public NavigatorModelWrapper()
        {
            _rootItems = new ObservableCollection<ItemData>();
        }

        public ItemData SelectedItem
        {
            get { return _selectedItem; }
        }

        /// <summary>The view's tree selection moved from oldItem to newItem.</summary>
        public void SelectedItemChanged(ItemData oldItem, ItemData newItem)
        {
            _selectedItem = newItem;
            NotifyPropertyChanged("SelectedItem");
            EventHandler<GenericEventArgs<ItemData>> handler = SelectionChanged;
            if (handler != null)
            {
                handler(this, new GenericEventArgs<ItemData>(newItem));
            }
        }
    }

    public partial class FunctionalNavigatorModelWrapper
    {
        /// <summary>Announces the product at the root of the tree again, so its views refresh.</summary>
        public unsafe void RefreshProduct()
        {
            if (Items.Count > 0)
            {
                RaiseSelectionChanged((Product2.IProduct*)Items[0].NativePtr);
            }
        }
    }
}
