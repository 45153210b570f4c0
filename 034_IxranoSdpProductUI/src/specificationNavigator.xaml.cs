/*
 * Tree navigator that lists one ECU entry per SOPS server and tracks which server is current. The
 * constructor publishes itself through the static Instance, fills SopsServers from the evaluated
 * SOPS and picks the first one as current. Initialize attaches the wrapper, ModelLoaded adds the
 * tree items and OnLoad selects the first one, so Initialize must run first. Selecting an item
 * moves CurrentSopsServer to the matching server, and ECU save and print menu clicks raise static
 * events that ECUSpecificationDescription handles.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.ScommWrapper;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.NavigationFramework;
using Ixrano.Sdp.Product.Enterprise;
using Ixrano.Sdp.Product.User;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Xml.Serialization;

namespace Ixrano.Sdp.Product.UI
{
    /// <summary>
    /// Interaction logic for specificationNavigator.xaml
    /// </summary>
    public partial class specificationNavigator : System.Windows.Controls.UserControl, IView, INotifyPropertyChanged
    {
        private User.SpecificationNavigatorModelWrapper _wrapper;

        /// <summary>
        /// Static so ECUSpecificationDescription can reach the navigator without a reference; each
        /// construction overwrites it with the newest navigator.
        /// </summary>
        public static specificationNavigator Instance;
        private ISopsServer _currentSopsServer;

        #region Event properties
        public List<ISopsServer> SopsServers { get; set; }
        #endregion

        #region Event wrappers

        /// <summary>
        /// Shared by all instances; subscribers stay attached until they remove themselves, as
        /// ECUSpecificationDescription does in ViewClosing.
        /// </summary>
        public static event EventHandler<GenericEventArgs<string>> _printEventHandler;

        public static event EventHandler<GenericEventArgs<string>> _saveEventHandler;

        #endregion

        public specificationNavigator()
        {
            Instance = this;

            // One server per dictionary key, kept in key enumeration order, which decides the
            // default server and the tree order.
            var _evaluatedSops = Manager.Instance.GetProduct().EvaluatedSops;
            var dictionary = Ecu.Enterprise.Manager.Instance.CreateSopsProperties(_evaluatedSops);
            var keys = dictionary.Keys;
            SopsServers = new List<ISopsServer>();
            SopsServers.AddRange(keys);
            // With no servers, CurrentSopsServer stays null and no tree items are added.
            if (SopsServers.Count > 0)
                CurrentSopsServer = SopsServers[0];

            InitializeComponent();
        }

        /// <summary>
        /// Sets the logic view of the view
        /// </summary>
        /// <param name="wrapper">Should always be castable to SpecificationNavigatorModelWrapper.</param>
        public void Initialize(IModelWrapper wrapper)
        {
            // Other methods use _wrapper without a null check, so this must run first with a
            // SpecificationNavigatorModelWrapper.
            _wrapper = wrapper as User.SpecificationNavigatorModelWrapper;
            specificationTreeview.DataContext = _wrapper;

            //set template for nested items
            HierarchicalDataTemplate template = this.Resources["ItemDataTemplate"] as HierarchicalDataTemplate;
            specificationTreeview.ItemTemplate = template;
        }

        /// <summary>
        /// Add item to treeview
        /// </summary>
        private void AddSopsEcus()
        {
            //build List<EvaluatedSops>
            foreach (var item in SopsServers)
                ((NavigatorModelWrapper)_wrapper).AddItem(item.EcuName, @"EcuSystemLevelCaption", item.Resource.NamePresentation, @"Ecu", @"Empty");
        }

        /// <summary>
        /// Notice that this view is loaded and that the model is
        /// serialized correctly set.
        /// </summary>
        public void ModelLoaded()
        {
            // Each server's item uses its EcuName as Id, which selection later matches against.
            AddSopsEcus();
        }

        /// <summary>
        /// This view is closing.
        /// </summary>
        public void ViewClosing()
        {
        }

        private void OnLoad(object sender, RoutedEventArgs e)
        {
            // ContainerFromItem returns null if the container is not generated yet, and then
            // nothing is selected.
            if (((NavigatorModelWrapper)_wrapper).Items.Count > 0)
            {
                var item = ((NavigatorModelWrapper)_wrapper).Items[0] as ItemData;
                var tvi = specificationTreeview.ItemContainerGenerator.ContainerFromItem(item) as System.Windows.Controls.TreeViewItem;
                if (tvi != null)
                {
                    tvi.IsSelected = true;
                    tvi.IsExpanded = true;
                }
            }
        }

        public ISopsServer CurrentSopsServer
        {
            get
            {
                return _currentSopsServer;
            }
            set
            {
                // Raises PropertyChanged on every set, even when the value is unchanged.
                _currentSopsServer = value;
                NotifyPropertyChanged(@"CurrentSopsServer");
            }
        }

        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var oldItem = e.OldValue as ItemData;
            var newItem = e.NewValue as ItemData;
            // Restored in finally, so the busy cursor clears even if the wrapper throws.
            var originalCursor = Mouse.OverrideCursor;

            try
            {
                Mouse.OverrideCursor = System.Windows.Input.Cursors.AppStarting;
                _wrapper.SelectedItemChanged(oldItem, newItem);
                // The first server whose EcuName equals the item Id wins; with no match the
                // previous server stays current.
                foreach (var item in SopsServers)
                {
                    // newItem is null when the new selection is not ItemData, and no server
                    // then matches.
                    if (newItem != null && item.EcuName == newItem.Id)
                    {
                        CurrentSopsServer = item;
                        break;
                    }
                }
            }
            finally
            {
                Mouse.OverrideCursor = originalCursor;
            }
        }

        private void TreeItem_SaveInfo(object sender, RoutedEventArgs e)
        {
            var to = e.Source as MenuItem;
            var data = to.Tag as ItemData;
            // Ecu items are selected through TreeViewHelper and then raise the static save event,
            // which does nothing without subscribers; other item types save through the wrapper.
            if (data.Type == @"Ecu")
            {
                if (_saveEventHandler != null)
                {
                    TreeViewHelper.SelectItem(specificationTreeview, data);
                    _saveEventHandler(this, new GenericEventArgs<string>(data.Name));
                }
                return;
            }

            _wrapper.SaveInfo();
        }

        private void TreeItem_PrintInfo(object sender, RoutedEventArgs e)
        {
            var to = e.Source as MenuItem;
            var data = to.Tag as ItemData;

            // Same routing as saving: Ecu items raise the static print event, and other types
            // print through the wrapper.
            if (data.Type == @"Ecu")
            {
                if (_printEventHandler != null)
                {
                    TreeViewHelper.SelectItem(specificationTreeview, data);
                    _printEventHandler(this, new GenericEventArgs<string>(data.Name));
                }
                return;
            }

            _wrapper.PrintInfo();
        }

        #region INotifyPropertyChanged

        /// <summary>
        /// Starting with an empty handler keeps the delegate non-null even with no subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (d, e) => { };
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion

        private void specificationTreeview_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            var target = e.Source;
        }

        private void specificationTreeview_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
