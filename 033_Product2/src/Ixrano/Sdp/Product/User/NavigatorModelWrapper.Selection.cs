using System;
using System.Collections.Generic;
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
            if (newItem != null)
            {
                RaiseItemSelected(newItem);
            }
        }

        /// <summary>Tells the other views the type of the selected item; each navigator adds the item itself under the event its type names.</summary>
        protected virtual void RaiseItemSelected(ItemData item)
        {
            EventManager.Invoke("Product.TypeChanged", this, new GenericEventArgs<string>(item.Type));
        }
    }

    public partial class ElectricalNavigatorModelWrapper
    {
        protected override void RaiseItemSelected(ItemData item)
        {
            base.RaiseItemSelected(item);
            if (item.Type == "Server")
            {
                EventManager.Invoke("Product.ServerSelectionChanged", this, new GenericEventArgs<IntPtr>(item.NativePtr));
            }
            else if (item.Type == "Circuit")
            {
                EventManager.Invoke("Product.CircuitSelectionChanged", this, new GenericEventArgs<IntPtr>(item.NativePtr));
            }
        }
    }

    public partial class SpecificationNavigatorModelWrapper
    {
        protected override void RaiseItemSelected(ItemData item)
        {
            base.RaiseItemSelected(item);
            EventManager.Invoke("Product.Specification.TypeChanged", this, new GenericEventArgs<string>(item.Type));
        }
    }

    public partial class FunctionalNavigatorModelWrapper
    {
        /// <summary>A user function's selection also selects its list of DTCs, named by the user function.</summary>
        protected override unsafe void RaiseItemSelected(ItemData item)
        {
            base.RaiseItemSelected(item);
            switch (item.Type)
            {
                case "Product":
                    RaiseSelectionChanged((Product2.IProduct*)item.NativePtr);
                    break;
                case "UserFunctionCategory":
                    RaiseSelectionChanged((global::UserFramework.Enterprise.IUserFunctionCategory*)item.NativePtr);
                    break;
                case "UserFunction":
                    RaiseSelectionChanged((global::UserFramework.Enterprise.IUserFunction*)item.NativePtr);
                    EventManager.Invoke("Product.UserFunction.DTCListSelectionChanged", this, new GenericEventArgs<List<IntPtr>>(new List<IntPtr> { item.NativePtr }));
                    break;
                case "UseCase":
                    RaiseSelectionChanged((global::UserFramework.Enterprise.IUseCase*)item.NativePtr);
                    break;
            }
        }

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
