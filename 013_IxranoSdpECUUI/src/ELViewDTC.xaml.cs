/*
 * Drives a WPF view that lists diagnostic trouble codes from an ElDTCModelWrapper. Initialize
 * binds the list and buttons to the wrapper's CurrentDTCs, sets a default sort and an
 * active/primary filter, and registers the header templates that show sort arrows. ModelLoaded
 * reads the hex menu state and subscribes to broker and menu events, and ViewClosing removes them
 * again, so the two calls must stay paired. Selecting a row drives the freeze-frame and
 * supervision buttons and renders an HTML description through RunTimeValueProvider, while freeze
 * frames are read on a thread-pool thread into a FreezeFrame dialog. Helper classes supply the
 * list filter, the worker payload and the value converters for icons and timestamps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using Ixrano.Taldanex.ECU.UI;
using System.Windows.Controls;
using System.Windows.Controls.SDP3Extensions;
using System.Windows.Data;
using System.Windows.Input;
using System.Collections.ObjectModel;

using Ixrano.Sdp.ECU.User;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.Measurement;
using Ixrano.Sdp.NavigationFramework;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.UserFramework.UI;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;

namespace Ixrano.Sdp.ECU.UI
{
    /// <summary>
    /// Interaction logic for ElViewDTC.xaml
    /// </summary>
    public partial class ElViewDTC : UserControl, IView, INotifyPropertyChanged
    {
        /// <summary>
        /// Dialog that ReadFreezeFrame fills. moreInfo_Click creates it before the worker is
        /// queued, so the worker finds an instance when it runs.
        /// </summary>
        private FreezeFrame _freezFrameDialog;
        private bool _enableFreezeFrame;
        private bool _hasFreezeFrame;
        private ObservableCollection<INavigation> _menuListCircuit;

        /// <summary>
        /// Sort state for header clicks: the header clicked last, its direction and its template
        /// set. The next click uses them to toggle the direction or to restore the previous
        /// header's plain template.
        /// </summary>
        private GridViewColumnHeader _lastHeaderClicked;
        private ListSortDirection _lastDirection = ListSortDirection.Descending;
        private DataTemplateContainer _lastDataTemplateContainer;
        /// <summary>
        /// Maps the first sort key of a column to its plain, ascending-arrow and descending-arrow
        /// header templates. Initialize fills it, and GridViewColumnHeaderClickedHandler reads it,
        /// so every sortable column needs an entry here.
        /// </summary>
        private readonly Dictionary<string, DataTemplateContainer> headerDict = new Dictionary<string, DataTemplateContainer>();

        //! Ahref for area2 dtc
        private DTCViewArea2 area2DTCDialog;

        //! Dependency property that controls if DTC's shall be shown in 
        //! hex or in decimal. Set it to true to get DTC's displayed in hex.
        public static readonly DependencyProperty ViewHexProperty =
                DependencyProperty.Register("ViewHex", typeof(bool), typeof(ElViewDTC));

        public ElViewDTC()
        {
            // Initialize GUI components
            InitializeComponent();
        }

        #region IView Members
        /// <summary>
        /// Expects an ElDTCModelWrapper; any other wrapper type leaves Wrapper null and the next
        /// line throws. ItemsSource must be set before SetListViewFilter runs, because the filter
        /// is placed on the default collection view of that source.
        /// </summary>
        public void Initialize(IModelWrapper wrapper)
        {
            Wrapper = wrapper as ElDTCModelWrapper;
            _listView.ItemsSource = Wrapper.CurrentDTCs;
            _listView.DataContext = this;
            this.readDTC.DataContext = Wrapper;
            this.eraseDTC.DataContext = Wrapper;
            this.moreInfo.DataContext = this;
            this.readArea2DTC.DataContext = Wrapper;

            // Both boxes start unchecked, so the filter begins with filterInActive and
            // filterSecondary true. Only DTCs that are both active and primary are listed at
            // first.
            this.showInActive.IsChecked = false;
            this.showSecondary.IsChecked = false;

            SetListViewFilter(!(bool)this.showInActive.IsChecked, !(bool)this.showSecondary.IsChecked);

            // Keeps HasFreezeFrames and the supervision button in step when the wrapper adds or
            // removes DTCs.
            Wrapper.CurrentDTCs.CollectionChanged += new NotifyCollectionChangedEventHandler(CurrentDTCs_CollectionChanged);
            
            // Context-menu entries for circuit navigation, rebuilt each time the menu opens.
            MenuListCircuit = new ObservableCollection<INavigation>();
            this._navigationMenuCircuit.ItemsSource = MenuListCircuit;
            this._navigationMenuCircuit.DataContext = this;

            DataTemplateContainer dtcContainer = new DataTemplateContainer
                                                     {
                                                         Asc = Resources["DtcHeaderTemplateArrowUp"] as DataTemplate,
                                                         Dsc = Resources["DtcHeaderTemplateArrowDown"] as DataTemplate,
                                                         Org = Resources["DtcHeaderTemplate"] as DataTemplate
                                                     };
            headerDict.Add("ServerName", dtcContainer);

            dtcContainer = new DataTemplateContainer
                               {
                                   Asc = Resources["DtcActiveHeaderTemplateArrowUp"] as DataTemplate,
                                   Dsc = Resources["DtcActiveHeaderTemplateArrowDown"] as DataTemplate,
                                   Org = Resources["DtcActiveHeaderTemplate"] as DataTemplate
                               };
            headerDict.Add("IsActive", dtcContainer);

            dtcContainer = new DataTemplateContainer
                               {
                                   Asc = Resources["DtcPrioHeaderTemplateArrowUp"] as DataTemplate,
                                   Dsc = Resources["DtcPrioHeaderTemplateArrowDown"] as DataTemplate,
                                   Org = Resources["DtcPrioHeaderTemplate"] as DataTemplate
                               };
            headerDict.Add("IsPrimary", dtcContainer);

            dtcContainer = new DataTemplateContainer
                               {
                                   Asc = Resources["DtcTimeHeaderTemplateArrowUp"] as DataTemplate,
                                   Dsc = Resources["DtcTimeHeaderTemplateArrowDown"] as DataTemplate,
                                   Org = Resources["DtcTimeHeaderTemplate"] as DataTemplate
                               };
            headerDict.Add("LocalTimestamp", dtcContainer);

            dtcContainer = new DataTemplateContainer
                               {
                                   Asc = Resources["DtcSumHeaderTemplateArrowUp"] as DataTemplate,
                                   Dsc = Resources["DtcSumHeaderTemplateArrowDown"] as DataTemplate,
                                   Org = Resources["DtcSumHeaderTemplate"] as DataTemplate
                               };
            headerDict.Add("OccurCount", dtcContainer);

            // The generic heading column has no plain template, so its HeaderTemplate is reset to
            // null when another header is clicked later.
            dtcContainer = new DataTemplateContainer
                               {
                                   Asc = Resources["HeaderTemplateArrowUp"] as DataTemplate,
                                   Dsc = Resources["HeaderTemplateArrowDown"] as DataTemplate,
                                   Org = null
                               };
            headerDict.Add("Heading", dtcContainer);

            // Default order is newest LocalTimestamp first, with ties broken by ServerName and
            // then ID, both ascending. Every header sort appends the same two tie-breakers.
            SortDescriptionCollection sorter = new SortDescriptionCollection { new SortDescription("LocalTimestamp", ListSortDirection.Descending),
                                                                               new SortDescription("ServerName", ListSortDirection.Ascending), 
                                                                               new SortDescription("ID", ListSortDirection.Ascending) };

            GridViewSorting.Instance.Sort(sorter, _listView.ItemsSource);
        }

        /// <summary>
        /// Hooks the print, DTC item and area-2 read-done broker events plus the hex menu item.
        /// Each += here has a matching -= in UnsubscribeForExternalEvents, and a second call
        /// without unsubscribing would register every handler twice.
        /// </summary>
        private void SubscribeForExternalEvents()
        {
           EventManager.Event<GenericEventArgs<string>>("Job.Print").Activated += PrintDTC;
           EventManager.Event<GenericEventArgs<object>>("ECU.DTCItem").Activated += DTCItemEvent;
           EventManager.Event<GenericEventArgs<string>>("ECU.ReadDTCArea2Done").Activated += DTCArea2Event;
           
           // subscribe for hex / decimal menu events
           MenuEvents.MenuItems["MainMenuViewDTCinHex"].Checked += ElViewDTC_Checked;
           MenuEvents.MenuItems["MainMenuViewDTCinHex"].Unchecked += ElViewDTC_Unchecked;
        }

        private void UnsubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<string>>("Job.Print").Activated -= PrintDTC;
            EventManager.Event<GenericEventArgs<object>>("ECU.DTCItem").Activated -= DTCItemEvent;
            EventManager.Event<GenericEventArgs<string>>("ECU.ReadDTCArea2Done").Activated -= DTCArea2Event;

            // unsubscribe for hex / decimal menu events
            MenuEvents.MenuItems["MainMenuViewDTCinHex"].Checked -= ElViewDTC_Checked;
            MenuEvents.MenuItems["MainMenuViewDTCinHex"].Unchecked -= ElViewDTC_Unchecked;
        }

        /// <summary>
        /// Scrolls the list back to its first visible row, which under the default sort is the
        /// newest DTC.
        /// </summary>
        public void DTCItemEvent(object sender, GenericEventArgs<object> e)
        {
            if (!_listView.Items.IsEmpty)
            {
                _listView.ScrollIntoView(_listView.Items[0]);
            }
        }

        /// <summary>
        /// Opens a modal dialog over the wrapper's area-2 DTCs with the current hex setting;
        /// ShowDialog blocks until the dialog closes.
        /// </summary>
        public void DTCArea2Event(object sender, GenericEventArgs<string> e)
        {
            area2DTCDialog = new DTCViewArea2(Wrapper.CurrentDTCsArea2, ViewHex);
            area2DTCDialog.ShowDialog();
        }

        /// <summary>
        /// ViewHex is read from the menu before subscribing, so later Checked and Unchecked events
        /// start from the current menu state.
        /// </summary>
        public void ModelLoaded()
        {
            // set menu for current hex / decimal setting
            this.ViewHex = MenuEvents.MenuItems["MainMenuViewDTCinHex"].IsChecked;
            this.SubscribeForExternalEvents();
        }

        public void ViewClosing()
        {
            UnsubscribeForExternalEvents();
        }

        #endregion
        #region Display DTC Properties
        public ElDTCModelWrapper Wrapper { get; set; }

        /// <summary>
        /// Wraps the ViewHexProperty dependency property so that XAML bindings see changes. The
        /// property is registered without metadata, so its default is false.
        /// </summary>
        public bool ViewHex
        {
            get { return (bool)this.GetValue(ViewHexProperty); }
            set { this.SetValue(ViewHexProperty, value);}
        }

        /// <summary>
        /// The setter raises a change for EnableFreezeFrame, not for HasFreezeFrames, so bindings
        /// on EnableFreezeFrame re-read the combined value.
        /// </summary>
        public bool HasFreezeFrames
        {
            get { return _hasFreezeFrame; }
            set
            {
                _hasFreezeFrame = value;
                NotifyPropertyChanged("EnableFreezeFrame");
            }
        }

        /// <summary>
        /// The getter is computed from HasFreezeFrames and whether a FreezeFrame dialog is active.
        /// Assigning a value raises the change notification so that bindings re-evaluate that
        /// expression. Example: HasFreezeFrames true and no active dialog gives true.
        /// </summary>
        public bool EnableFreezeFrame
        {
            get { return this.HasFreezeFrames && !FreezeFrame.IsDialogActive; }
            set
            {
                _enableFreezeFrame = value;
                NotifyPropertyChanged("EnableFreezeFrame");
            }
        }

        /// <summary>
        /// Forces the refresh of a column
        /// </summary>
        /// <param name="column">column that will be refreshed</param>
        private static void ResizeGridViewColumn(GridViewColumn column)
        {
            // A NaN width means auto-size. Pinning the width to the current actual width and then
            // setting it back to NaN makes WPF measure the column again. This matters when codes
            // switch between hex and decimal and change length.
            if(double.IsNaN(column.Width))
            {
                column.Width = column.ActualWidth;
            }
            column.Width = double.NaN;
        }

        /// <summary>
        /// An empty list clears the freeze-frame flag. With no row selected, the supervision button
        /// is enabled so that supervisionDTC_Click can open the selection dialog.
        /// </summary>
        private void CurrentDTCs_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if(Wrapper.CurrentDTCs.Count == 0)
            {
                this.HasFreezeFrames = false;
            }
            if (_listView.SelectedIndex == -1)
            {
                this.supervisionDTC.IsEnabled = true;
            }
        }

        public ObservableCollection<INavigation> MenuListCircuit
        {
            get { return _menuListCircuit; }
            set
            {
                _menuListCircuit = value;
                NotifyPropertyChanged("MenuListCircuit");
            }
        }

        /// <summary>
        /// Navigates only when the clicked item carries an INavigation whose navigator offers the
        /// circuit service; other clicks are ignored.
        /// </summary>
        private void NavigationMenuCiruit_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mi = e.OriginalSource as MenuItem;
            if (mi != null)
            {
                INavigation navigationAction = mi.Header as INavigation;
                if (navigationAction != null && navigationAction.Navigator.HasService("circuit"))
                {
                    navigationAction.Navigator.NavigateTo(navigationAction);
                }
            }
        }
        #endregion
        #region Events
        private void ListView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the circuit submenu from the selected DTC each time the context menu opens. The
        /// height is cleared first so that a menu hidden on an earlier opening shows again, and it
        /// is set to 0 to hide the menu when there are no circuits. With no selection the menu
        /// keeps its default height and an empty submenu.
        /// </summary>
        private void _listView_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            MenuListCircuit.Clear();
            IDTC selected = _listView.SelectedItem as IDTC;
            _listViewContextMenu.ClearValue(ContextMenu.HeightProperty);

            if (selected != null)
            {
                ObservableCollection<INavigation> circuitList = Wrapper.GetMenuList(selected);
                if (circuitList != null && circuitList.Count > 0)
                {
                    foreach (INavigation ecuCircuit in circuitList)
                    {
                        // The submenu header ends up as the Tag of the last circuit in the list.
                        _navigationMenuCircuit.Header = ecuCircuit.Tag;
                        MenuListCircuit.Add(ecuCircuit);
                    }
                }
                else
                {
                    _listViewContextMenu.Height = 0;
                }
            }
        }

        /// <summary>
        /// Freeze-frame availability comes from the DTC's server, and supervision is allowed only
        /// for read-status DTCs. Clearing the selection disables both.
        /// </summary>
        private void OnListViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            IDTC dtc = _listView.SelectedItem as IDTC;
            if (dtc == null)
            {
                this.HasFreezeFrames = false;
                this.supervisionDTC.IsEnabled = false;
            }
            else
            {
                this.HasFreezeFrames = dtc.Server.HasFreezeFrames;
                this.supervisionDTC.IsEnabled = dtc.IsReadStatusDTC;
            }

            if (dtc != null)
            {
                // The HTML template gets its placeholder values through rvp.ProvideRunTimeValue.
                // If parsing fails, the description pane is cleared.
                RunTimeValueProvider rvp = new RunTimeValueProvider(dtc);
                bool retVal = _dtcDescription.TryParseHTMLTemplate("DTCDescriptionTemplate",
                                                                    new Func<NameObjectCollectionBase.KeysCollection, NameValueCollection>(rvp.ProvideRunTimeValue), false);
                if (!retVal)
                {
                    _dtcDescription.Document = null;
                    return;
                }
            }
            else
            {
                _dtcDescription.Document = null;
            }
        }

        /// <summary>
        /// Checkbox handler in which a checked box turns its filter off. For example, checking
        /// showInActive passes filterInActive false, and inactive DTCs appear.
        /// </summary>
        private void UpdateListViewFilter(object sender, RoutedEventArgs e)
        {
            SetListViewFilter(!(bool)showInActive.IsChecked, !(bool)showSecondary.IsChecked);
        }

        /// <summary>
        /// Configures the Filter of the ListView to filter out Active or Secondary DTC's
        /// 
        /// </summary>
        /// <param name="filterInActive">Filters out DTC's that are not Active. Value==True Get's Active DTC's</param>
        /// <param name="filterSecondary">Filters out DTC's that are not Secondary. Value==True Get's Primary DTC's</param>
        private void SetListViewFilter(bool filterInActive, bool filterSecondary)
        {
            // The filter works on the default view of the list's item source. If that view is not
            // a ListCollectionView, no filter is applied.
            ListCollectionView itemsView = CollectionViewSource.GetDefaultView(_listView.ItemsSource) as ListCollectionView;
            
            if (itemsView != null)
            {
                // A new ELViewFilter replaces any earlier one, and Refresh applies it again to the
                // items already in the view.
                ELViewFilter viewFilter = new ELViewFilter {FilterInActive = filterInActive, FilterSecondary = filterSecondary};
                itemsView.Filter = viewFilter.FilterItem;
                itemsView.Refresh();
            }
        }

        /// <summary>
        /// Other views share this broker event, so this view prints only when the event value
        /// equals its own Name.
        /// </summary>
        private void PrintDTC(object sender, GenericEventArgs<string> e)
        {
            if (e.Value == this.Name)
            {
                Wrapper.PrintDTCs(Wrapper.CurrentDTCs);
            }
        }

        private void readDTC_Click(object sender, RoutedEventArgs e)
        {
            Wrapper.ReadDTCs();
        }

        /// <summary>
        /// Erasing needs one Yes. If the wrapper holds read-status DTCs, a second warning must also
        /// be confirmed. After erasing, the ECU.EraseDTC event informs other listeners.
        /// </summary>
        private void eraseDTC_Click(object sender, RoutedEventArgs e)
        {
            ExtendedMessageBox message = new ExtendedMessageBox();
            ExtendedMessageBoxResult messageResult = message.Show(
                UIResources.Get<string>("ECU", "EraseFaultCode"),
                UIResources.Get<string>("ECU", "EraseFaultCodeTitle"),
                ExtendedMessageBoxButton.YesNo, ExtendedMessageBoxImage.Warning);

            if (messageResult == ExtendedMessageBoxResult.Yes)
            {
                if (Wrapper.HasReadStatusDTCs())
                {
                    ExtendedMessageBox message2 = new ExtendedMessageBox();
                    ExtendedMessageBoxResult messageResult2 = message2.Show(
                        UIResources.Get<string>("ECU", "ReadStatusDTCErase"),
                        UIResources.Get<string>("ECU", "ReadStatusDTCEraseTitle"),
                        ExtendedMessageBoxButton.YesNo, ExtendedMessageBoxImage.Warning);

                    if (messageResult2 == ExtendedMessageBoxResult.Yes)
                    {
                        Wrapper.EraseDTCs();
                        EventManager.Invoke("ECU.EraseDTC", this, new EventArgs());
                    }
                }
                else
                {
                    Wrapper.EraseDTCs();
                    EventManager.Invoke("ECU.EraseDTC", this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Does nothing without a selection. Otherwise it disables the button through
        /// EnableFreezeFrame, hooks Closed to enable it again, and queues ReadFreezeFrame with the
        /// DTC and the hex setting. If the pool refuses the work item, an ApplicationException is
        /// thrown.
        /// </summary>
        private void moreInfo_Click(object sender, RoutedEventArgs e)
        {
            if (_listView.SelectedItem == null)
            {
                return;
            }
            _freezFrameDialog = new FreezeFrame();
            _freezFrameDialog.Closed += FreezFrameDialog_Closed;
            this.EnableFreezeFrame = false;

            IDTC dtc = _listView.SelectedItem as IDTC;
            if (dtc != null)
            {
                FreezFrameInfo identifier = new FreezFrameInfo
                {
                    DTC = dtc,
                    ViewHex = this.ViewHex
                };

                bool success = ThreadPool.QueueUserWorkItem(ReadFreezeFrame, identifier);
                if (!success)
                {
                    throw new ApplicationException("Failed to start ReadFreezeFrame thread.");
                }
            }
        }

        /// <summary>
        /// Enables the freeze-frame button again and detaches from the dialog, so this handler runs
        /// once per dialog.
        /// </summary>
        private void FreezFrameDialog_Closed(object sender, EventArgs e)
        {
            this.EnableFreezeFrame = true;
            _freezFrameDialog.Closed -= FreezFrameDialog_Closed;
        }

        /// <summary>
        /// Runs on a thread-pool thread. The wrapper reads the freeze-frame signals for the DTC,
        /// the signals are stored in the payload, and the payload goes to the dialog that
        /// moreInfo_Click created.
        /// </summary>
        private void ReadFreezeFrame(object stateObject)
        {
            FreezFrameInfo identifier = stateObject as FreezFrameInfo;
            if (identifier != null)
            {
                Dictionary<string, IMeasurement> signals = Wrapper.ReadFreezeFrame(identifier.DTC);
                identifier.Dictionary = signals;
                _freezFrameDialog.Update(identifier);
            }
        }

        /// <summary>
        /// With no rows or no selection, it opens a modal picker over all DTCs, owned by the main
        /// window. If the wrapper reports no read-status DTCs, an information box is shown instead.
        /// With a DTC selected, it opens the wrapper's read-status window for that DTC's string
        /// form.
        /// </summary>
        private void supervisionDTC_Click(object sender, RoutedEventArgs e)
        {
            if (_listView.Items.Count == 0 || _listView.SelectedIndex == -1)
            {
                ArrayList arraylist = Wrapper.GetReadStatusDTCs();
                if (arraylist.Count == 0)
                {
                    string messageBoxText = this.Resources["NoReadStatusDTCsInDB"].ToString();
                    ExtendedMessageBox messageBox = new ExtendedMessageBox();
                    messageBox.Show(messageBoxText, string.Empty, ExtendedMessageBoxButton.OK, ExtendedMessageBoxImage.Information);
                    return;
                }

                SelectReadStatusDTC select = new SelectReadStatusDTC();
                select.DTCCombo.ItemsSource = Wrapper.GetAllDTCs();
                select.Owner = System.Windows.Application.Current.MainWindow;
                select.ShowDialog();
                return;
            }

            IDTC dtcSelected = _listView.SelectedItem as IDTC;
            if (dtcSelected != null)
            {
                Wrapper.ShowReadStatusDTCWindow(dtcSelected.ToString());
            }
        }

        private void readArea2DTC_Click(object sender, RoutedEventArgs e)
        {
            Wrapper.ReadDTCsArea2();
        }

        /// <summary>
        /// Sorts on header clicks: a new header starts ascending, and clicking the same header
        /// again flips the direction. Example: a first click on the IsActive column sorts ascending
        /// and a second click descending. Clicking ServerName next sorts that column ascending and
        /// restores the IsActive header's plain template. Padding headers are ignored.
        /// </summary>
        private void GridViewColumnHeaderClickedHandler(Object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader headerClicked = e.OriginalSource as GridViewColumnHeader;
            if (headerClicked != null && headerClicked.Role != GridViewColumnHeaderRole.Padding)
            {
                ListSortDirection direction;
                DataTemplateContainer tmpDataTemplateContainer = null;

                if (headerClicked != _lastHeaderClicked)
                {
                    direction = ListSortDirection.Ascending;
                }
                else
                {
                    direction = _lastDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
                }

                GridViewColumn column = headerClicked.Column;
                string[] sortColumns = null;
                // Sort keys come from the column's binding path, split on commas. Columns without
                // a DisplayMemberBinding supply them through the TextSearch.Text attached value
                // instead.
                Binding path = headerClicked.Column.DisplayMemberBinding as Binding;

                if(path != null)
                {
                    sortColumns = path.Path.Path.Split(',');

                }
                if(sortColumns == null)
                {
                    sortColumns = TextSearch.GetText(column).Split(',');
                }


                SortDescriptionCollection mySort = new SortDescriptionCollection();

                foreach (string sortColumn in sortColumns)
                {
                    mySort.Add(new SortDescription(sortColumn, direction));
                }

                // ServerName and ID are appended ascending as tie-breakers, whatever direction was
                // chosen.
                mySort.Add(new SortDescription("ServerName", ListSortDirection.Ascending));
                mySort.Add(new SortDescription("ID", ListSortDirection.Ascending));

                GridViewSorting.Instance.Sort(mySort, _listView.ItemsSource);
                // The first sort key selects the arrow templates; a key missing from headerDict
                // throws here.
                tmpDataTemplateContainer = headerDict[sortColumns[0]];

                if (direction == ListSortDirection.Ascending && tmpDataTemplateContainer != null)
                {
                    headerClicked.Column.HeaderTemplate = tmpDataTemplateContainer.Asc;
                }
                else if (tmpDataTemplateContainer != null)
                {
                    headerClicked.Column.HeaderTemplate = tmpDataTemplateContainer.Dsc;
                }

                // The previous header goes back to its plain template, which is null for the
                // heading column.
                if (_lastHeaderClicked != null && _lastHeaderClicked != headerClicked)
                {
                    _lastHeaderClicked.Column.HeaderTemplate = _lastDataTemplateContainer.Org;
                }

                _lastDataTemplateContainer = tmpDataTemplateContainer;
                _lastHeaderClicked = headerClicked;
                _lastDirection = direction;

            }
        }

        /// <summary>
        /// Switches the view to hex, then resizes the error code column so that it fits the new
        /// text.
        /// </summary>
        private void ElViewDTC_Checked(object sender, EventArgs e)
        {
            ViewHex = true;
            ResizeGridViewColumn(errorCode);
        }

        private void ElViewDTC_Unchecked(object sender, EventArgs e)
        {
            ViewHex = false;
            ResizeGridViewColumn(errorCode);
        }

        #endregion Events
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised for EnableFreezeFrame and MenuListCircuit; does nothing when there are no
        /// subscribers.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }


    /// <summary>
    /// Predicate for the DTC list view. With FilterInActive set, only active DTCs pass; with
    /// FilterSecondary set, only primary ones pass; with both set, a DTC must be both. Items that
    /// are not IDTC are rejected.
    /// </summary>
    public class ELViewFilter
    {
        public bool FilterInActive { get; set;}

        public bool FilterSecondary { get; set; }

        public bool FilterItem(Object o) 
        {
            IDTC dtc = o as IDTC;
            if (dtc != null)
            {
                if (FilterInActive && !dtc.IsActive)
                {
                    return false;
                }

                if (FilterSecondary && !dtc.IsPrimary)
                {
                    return false;
                }
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Payload for the thread-pool worker. moreInfo_Click sets DTC and ViewHex, and ReadFreezeFrame
    /// fills Dictionary with the signals it reads.
    /// </summary>
    public class FreezFrameInfo
    {
        public Dictionary<string, IMeasurement> Dictionary { get; set; }
        public IDTC DTC { get; set; }
        public bool ViewHex { get; set; }
    }

    /// <summary>
    /// Maps the primary flag to an icon path: false gives the secondary icon and true the primary
    /// one. A null or non-bool value throws at the cast, and converting back is not supported.
    /// </summary>
    public class PrimaryToImageConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool v = (bool)value;

            if (v == false)
            {
                return "Resources/dtcSecondary.png";
            }
            return "Resources/dtcPrimary.png";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }

    /// <summary>
    /// Uses the same scheme for the active flag: false gives the inactive icon and true the active
    /// one.
    /// </summary>
    public class ActiveToImageConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool v = (bool)value;

            if (v == false)
            {
                return "Resources/dtcInactive.png";
            }
            return "Resources/dtcActive.png";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }

    /// <summary>
    /// Formats a timestamp in the current UI culture. DateTime.MinValue, which Convert.ToDateTime
    /// also returns for null, shows as an empty cell.
    /// </summary>
    public class DTCDateTimeConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DateTime time = System.Convert.ToDateTime(value);
            if (time == DateTime.MinValue)
            {
                return string.Empty;
            }
            else
            {
                return time.ToString(Thread.CurrentThread.CurrentUICulture);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }

    /// <summary>
    /// Supplies values for the placeholder keys in the DTC description template.
    /// </summary>
    class RunTimeValueProvider
    {
        private IDTC dtc { get; set; }

        public RunTimeValueProvider(IDTC p)
        {
            dtc = p;

        }
        /// <summary>
        /// Builds one entry per requested key: known keys take the matching DTC text, and unknown
        /// keys get an empty string. Example: keys Heading and Foo give Heading=dtc.Heading and Foo
        /// empty. Returns null when no DTC was given.
        /// </summary>
        public NameValueCollection ProvideRunTimeValue(NameObjectCollectionBase.KeysCollection needed)
        {
            if (dtc == null)
            {
                return null;
            }

            NameValueCollection nvp = new NameValueCollection(needed.Count);
            foreach (string key in needed)
            {
                string returnValue;
                switch (key)
                {
                    case "Heading":
                        returnValue = dtc.Heading;
                        break;
                    case "FaultDescription":
                        returnValue = dtc.FaultDescription;
                        break;
                    case "Cause":
                        returnValue = dtc.Cause;
                        break;
                    case "Notes":
                        returnValue = dtc.Notes;
                        break;
                    case "Measures":
                        returnValue = dtc.Measures;
                        break;
                    default:
                        returnValue = "";
                        break;
                }
                nvp.Add(key, returnValue);
            }
            return nvp;
        }
    }
}
