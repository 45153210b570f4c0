/*
 * Keeps auto-sized GridView columns in a ListView fitted to their content while the attached
 * IsAutoUpdatingColumnWidths property is true. Turning it on records a ListViewState for the list
 * view and subscribes to two events: replacement of its ItemsSource, and CollectionChanged on the
 * current source when it supports that interface. Either event leads to UpdateColumnWidths, which
 * re-measures every column whose Width is NaN. Turning it off removes both subscriptions and drops
 * the state from the shared static list.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;

namespace System.Windows.Controls.SDP3Extensions
{
    public static class ListViewBehaviors
    {
        #region Properties

        /// <summary>
        /// Defaults to false, and WPF calls the callback only when the value actually changes.
        /// Setting true twice therefore registers a list view once.
        /// </summary>
        public static readonly DependencyProperty IsAutoUpdatingColumnWidthsProperty = DependencyProperty.RegisterAttached(
            "IsAutoUpdatingColumnWidths", typeof(bool), typeof(ListViewBehaviors), new UIPropertyMetadata(false, OnIsAutoUpdatingColumnWidthsChanged));
        #endregion

        #region Methods

        /// <summary>
        /// Columns with a fixed width are left untouched. Only columns whose Width is NaN, meaning
        /// auto-sized, are re-measured.
        /// </summary>
        public static void UpdateColumnWidths(GridView gridView)
        {
            foreach (GridViewColumn column in gridView.Columns)
            {
                // to get the desired layout.
                if (double.IsNaN(column.Width))
                {
                    // Assigning NaN again by itself would not change the value. Passing through 0
                    // first makes the column size itself to its current content again.
                    column.Width = 0;
                    column.Width = double.NaN;
                }
            }
        }

        public static bool GetIsAutoUpdatingColumnWidths(ListView listView)
        {
            return (bool)listView.GetValue(IsAutoUpdatingColumnWidthsProperty);
        }

        public static void SetIsAutoUpdatingColumnWidths(ListView listView, bool value)
        {
            listView.SetValue(IsAutoUpdatingColumnWidthsProperty, value);
        }

        private static void OnIsAutoUpdatingColumnWidthsChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var listView = o as ListView;
            if (listView != null && e.NewValue is bool)
            {
                // This descriptor reports when the ItemsSource property is replaced, rather than
                // when items are added or removed inside the collection.
                var itemsSourceDescriptor = DependencyPropertyDescriptor.FromProperty(
                    ItemsControl.ItemsSourceProperty, typeof(ListView));

                if ((bool)e.NewValue == true)
                {
                    itemsSourceDescriptor.AddValueChanged(listView, ListViewItemsSourceValueChanged);

                    // The state holds only weak references to the list view and its source. It
                    // tracks the source so that a later ItemsSource change, or switching the
                    // property off, can unsubscribe from that source.
                    var lvs = new ListViewState(listView);
                    var inotifyCollectionChanged = listView.ItemsSource as INotifyCollectionChanged;
                    if (inotifyCollectionChanged != null)
                    {
                        inotifyCollectionChanged.CollectionChanged += ListViewItemsSourceCollectionChanged;
                        lvs.INotifyCollectionChanged = inotifyCollectionChanged;
                    }
                    _listViewStates.Add(lvs);
                }
                else
                {
                    itemsSourceDescriptor.RemoveValueChanged(listView, ListViewItemsSourceValueChanged);

                    // Only the first state matching this list view is used to detach the
                    // collection handler.
                    var lvs = _listViewStates.Where(lvstate => listView == lvstate.ListView).FirstOrDefault();
                    if (lvs != null)
                    {
                        var inotifyCollectionChanged = lvs.INotifyCollectionChanged;
                        if (inotifyCollectionChanged != null)
                        {
                            inotifyCollectionChanged.CollectionChanged -= ListViewItemsSourceCollectionChanged;
                            lvs.INotifyCollectionChanged = null;
                        }
                    }

                    // Clean up. Remove the listview state and all unreferenced states.
                    foreach (var lvstate in _listViewStates.Where(lvstate => listView == lvstate.ListView || null == lvstate.ListView).ToArray())
                    {
                        // The matches were copied into an array first, so removing entries here
                        // does not disturb the enumeration. States whose list view has already
                        // been garbage-collected are pruned at the same time.
                        _listViewStates.Remove(lvstate);
                    }
                }
            }
        }

        /// <summary>
        /// Runs when a tracked list view gets a new ItemsSource. The handler moves from the old
        /// collection to the new one, then re-measures the columns once for the new data.
        /// </summary>
        private static void ListViewItemsSourceValueChanged(object sender, EventArgs e)
        {
            var listView = sender as ListView;
            if (listView != null)
            {
                var lvs = _listViewStates.Where(lvstate => listView == lvstate.ListView).FirstOrDefault();
                if (lvs != null)
                {
                    var inotifyCollectionChanged = lvs.INotifyCollectionChanged;
                    if (inotifyCollectionChanged != null)
                    {
                        inotifyCollectionChanged.CollectionChanged -= ListViewItemsSourceCollectionChanged;
                        lvs.INotifyCollectionChanged = null;
                    }
                    inotifyCollectionChanged = listView.ItemsSource as INotifyCollectionChanged;
                    if (inotifyCollectionChanged != null)
                    {
                        inotifyCollectionChanged.CollectionChanged += ListViewItemsSourceCollectionChanged;
                        lvs.INotifyCollectionChanged = inotifyCollectionChanged;
                    }
                    var gridView = listView.View as GridView;
                    if (gridView != null)
                    {
                        UpdateColumnWidths(gridView);
                    }
                }
            }
        }

        /// <summary>
        /// The sender is the collection, not a list view. Every tracked list view that uses this
        /// collection and has a GridView is refreshed, and collected list views are skipped.
        /// </summary>
        private static void ListViewItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (var gridView in
                        from lv in _listViewStates.Select(lvs => lvs.ListView)
                        where lv != null && sender == lv.ItemsSource && lv.View is GridView
                        select (GridView)lv.View)
            {
                UpdateColumnWidths(gridView);
            }
        }

        #endregion

        #region Data

        /// <summary>
        /// One list shared by all list views in the process, so the static handlers can find the
        /// state belonging to a sender.
        /// </summary>
        private static readonly List<ListViewState> _listViewStates = new List<ListViewState>();

        private class ListViewState
        {
            public ListViewState(ListView listView)
            {
                ListView = listView;
            }

            #region Properties

            public ListView ListView
            {
                get { return (ListView)_listViewReference.Target; }
                private set { _listViewReference.Target = value; }
            }

            public INotifyCollectionChanged INotifyCollectionChanged
            {
                get { return (INotifyCollectionChanged)_iNotifyCollectionChangedReference.Target; }
                set { _iNotifyCollectionChangedReference.Target = value; }
            }

            #endregion

            #region Data

            /// <summary>
            /// Weak references keep this state from holding a list view or a collection alive on
            /// its own.
            /// </summary>
            private readonly WeakReference _listViewReference = new WeakReference(null);
            private readonly WeakReference _iNotifyCollectionChangedReference = new WeakReference(null);

            #endregion
        }

        #endregion
    }
}
