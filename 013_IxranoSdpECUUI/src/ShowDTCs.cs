/*
 * Shows the wrapper's current DTC collection in a list view with sortable, filterable columns. It
 * renders the selected entry's text as HTML in a flow document viewer, fills the right-click
 * navigation menu and reads freeze frames on the thread pool. The constructor wires the controls,
 * but Initialize must run before any handler that touches _wrapper. ModelLoaded subscribes to the
 * external sort event and the hex menu item, and ViewClosing removes those subscriptions. The
 * _last* fields carry sort state from one header click to the next, and HasFreezeFrames feeds the
 * computed EnableFreezeFrame.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using Ixrano.Taldanex.ECU.UI;
using System.Windows.Controls;
using System.Windows.Controls.SDP3Extensions;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Collections;
using System.Text;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.NavigationFramework;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.UserFramework.UI;
using Ixrano.Sdp.ECU.User;
using System.Collections.Generic;
using Ixrano.Sdp.Measurement;
using System.Collections.ObjectModel;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;

namespace Ixrano.Sdp.ECU.UI
{
	public partial class showDTCs : UserControl, IView, INotifyPropertyChanged
	{
        /// <summary>
        /// Set by Initialize; every handler that reads data or menus goes through it.
        /// </summary>
        private FaultCodeModelWrapper _wrapper;

        /// <summary>
        /// Backing store for ViewHex, which follows the hex menu item and is copied into each
        /// freeze-frame request.
        /// </summary>
        public static readonly DependencyProperty ViewHexProperty =
            DependencyProperty.Register("ViewHex", typeof(bool), typeof(showDTCs));

        public bool ViewHex
        {
            get { return (bool)GetValue(ViewHexProperty); }
            set { SetValue(ViewHexProperty, value); }
        }

        /// <summary>
        /// Maps a sort path name to the header templates for ascending, descending and unsorted
        /// display; filled once in Initialize.
        /// </summary>
        private readonly Dictionary<string, DataTemplateContainer> headerDict =
            new Dictionary<string, DataTemplateContainer>();

        /// <summary>
        /// Only read when the same header is clicked twice in a row, so the first click always
        /// overwrites it before it matters.
        /// </summary>
        private ListSortDirection _lastDirection = ListSortDirection.Descending;
        private FreezeFrame _freezFrameDialog;
        private GridViewColumnHeader _lastHeaderClicked;
        private DataTemplateContainer _lastDataTemplateContainer;

	    public showDTCs()
		{
			InitializeComponent();	

			// Binding the buttons to this control lets their XAML bindings reach properties such
			// as EnableFreezeFrame.
			supervisionDTC.DataContext = this;
			moreInfo.DataContext = this;
			showInActive.IsChecked = false;
			showSecondary.IsChecked = false;

			// The menu item's children are bound to this collection, which
			// ListView_MouseRightButtonUp refills on each right click.
			MenuListCircuit = new ObservableCollection<INavigation>();
			_navigationMenuCircuit.ItemsSource = MenuListCircuit;
			_navigationMenuCircuit.DataContext = this;
		}

		public void Initialize(IModelWrapper wrapper)
		{
            // Any wrapper that is not a FaultCodeModelWrapper, including null, makes the cast
            // yield null and raises the exception.
            _wrapper = wrapper as FaultCodeModelWrapper;
			if (_wrapper == null)
			{
				throw new ArgumentNullException("Wrong wrapper type in showDTCs");
			}

            _listView.DataContext = this;
            _listView.ItemsSource = _wrapper.CurrentDTCsUF;

            // Keeps the supervision button and the freeze-frame flag in step as entries are added
            // or removed.
            _wrapper.CurrentDTCsUF.CollectionChanged += CurrentDTCs_CollectionChanged;

            DataTemplateContainer serverNameHeaderTemplate =
                new DataTemplateContainer
                {
                    Asc = Resources["DtcHeaderTemplateArrowUp"] as DataTemplate,
                    Dsc = Resources["DtcHeaderTemplateArrowDown"] as DataTemplate,
                    Org = Resources["DtcHeaderTemplate"] as DataTemplate
                };
			headerDict.Add("ServerName", serverNameHeaderTemplate);

			DataTemplateContainer isActiveHeaderTemplate =
                new DataTemplateContainer
				{
					Asc = Resources["DtcActiveHeaderTemplateArrowUp"] as DataTemplate,
					Dsc = Resources["DtcActiveHeaderTemplateArrowDown"] as DataTemplate,
					Org = Resources["DtcActiveHeaderTemplate"] as DataTemplate
				};
			headerDict.Add("IsActive", isActiveHeaderTemplate);

			DataTemplateContainer isPrioHeaderTemplate =
                new DataTemplateContainer
				{
					Asc = Resources["DtcPrioHeaderTemplateArrowUp"] as DataTemplate,
					Dsc = Resources["DtcPrioHeaderTemplateArrowDown"] as DataTemplate,
					Org = Resources["DtcPrioHeaderTemplate"] as DataTemplate
				};
			headerDict.Add("IsPrimary", isPrioHeaderTemplate);

			DataTemplateContainer timeHeaderTemplate =
                new DataTemplateContainer
				{
					Asc = Resources["DtcTimeHeaderTemplateArrowUp"] as DataTemplate,
					Dsc = Resources["DtcTimeHeaderTemplateArrowDown"] as DataTemplate,
					Org = Resources["DtcTimeHeaderTemplate"] as DataTemplate
				};
			headerDict.Add("LocalTimestamp", timeHeaderTemplate);

			DataTemplateContainer sumHeaderTemplate =
                new DataTemplateContainer
				{
					Asc = Resources["DtcSumHeaderTemplateArrowUp"] as DataTemplate,
					Dsc = Resources["DtcSumHeaderTemplateArrowDown"] as DataTemplate,
					Org = Resources["DtcSumHeaderTemplate"] as DataTemplate
				};
			headerDict.Add("OccurCount", sumHeaderTemplate);

			DataTemplateContainer dtcHeaderTemplate =
                new DataTemplateContainer
				{
					Asc = Resources["HeaderTemplateArrowUp"] as DataTemplate,
					Dsc = Resources["HeaderTemplateArrowDown"] as DataTemplate,
					Org = null
				};
			// The Heading column has no unsorted template, so leaving it after a sort resets its
			// header template to null.
			headerDict.Add("Heading", dtcHeaderTemplate);

			// default sorting
			SortDescriptionCollection sd = new SortDescriptionCollection();
            // Default order is newest first, with ties broken by server name and then ID, both
            // ascending.
            sd.Add(new SortDescription("LocalTimestamp", ListSortDirection.Descending));
			sd.Add(new SortDescription("ServerName", ListSortDirection.Ascending));
			sd.Add(new SortDescription("ID", ListSortDirection.Ascending));
			GridViewSorting.Instance.Sort(sd, _listView.ItemsSource);


			// Both boxes were set to false in the constructor, so both filters start active: only
			// active, primary entries are visible.
			SetListViewFilter( !showInActive.IsChecked.Value, !showSecondary.IsChecked.Value );

        }

        /// <summary>
        /// Handler for the external "User.SortDTCList" event; scrolls back to the first row when
        /// the list has any items.
        /// </summary>
        public void DTCItemEvent(object sender, GenericEventArgs<object> e)
        {
            if( _listView.Items.IsEmpty == false )
                _listView.ScrollIntoView(_listView.Items[0]);
        }

        private void CurrentDTCs_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // An empty list can have no selection, so the freeze-frame command is turned off.
            if( _wrapper.CurrentDTCsUF.Count == 0 )
                HasFreezeFrames = false;

            // With nothing selected the supervision button stays usable, since its click handler
            // then offers a pick list.
            if (_listView.SelectedIndex == -1)
                supervisionDTC.IsEnabled = true;
        }

        /// <summary>
        /// True when at least one row passes the current filter, because Items reflects the
        /// filtered view.
        /// </summary>
        public bool ListViewCount
        {
            get { return _listView.Items.Count > 0; }
        }


        /// <summary>
        /// Reads the hex menu item's current state before subscribing, so the view starts in step
        /// with it.
        /// </summary>
        public void ModelLoaded()
		{
			// Code to do after model is loaded
            ViewHex = MenuEvents.MenuItems["MainMenuViewDTCinHex"].IsChecked;

            SubscribeForExternalEvents();
		}

        public void ViewClosing()
		{
			// The view is about to close
            UnsubscribeForExternalEvents();
		}

		private ObservableCollection<INavigation> _menuListCircuit;
		public ObservableCollection<INavigation> MenuListCircuit
		{
			get { return _menuListCircuit; }
			set
			{
				_menuListCircuit = value;
				// Notify to update menu list
				if( PropertyChanged != null ) PropertyChanged( this, new PropertyChangedEventArgs( "MenuListCircuit" ) );
			}
		}

		private bool _hasFreezeFrame;
		/// <summary>
		/// Setting this raises a change for EnableFreezeFrame, not for itself, because the button
		/// binds to the computed property.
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

		private bool _enableFreezeFrame;
		public bool EnableFreezeFrame
		{
			// Computed from HasFreezeFrames and FreezeFrame.IsDialogActive; the setter only raises
			// the change so bindings re-read this value.
			get { return HasFreezeFrames && !FreezeFrame.IsDialogActive; }
			set
			{
				_enableFreezeFrame = value;
				NotifyPropertyChanged("EnableFreezeFrame"); 
			}
		}
		private void NavigationMenuCiruit_Click(object sender, RoutedEventArgs e)
		{
			MenuItem navBtn = e.OriginalSource as MenuItem;
			if (navBtn != null)
			{
				// Each generated child item's header is an INavigation entry from MenuListCircuit,
				// which knows its own navigator.
				INavigation nav = navBtn.Header as INavigation;
				if (nav != null) nav.Navigator.NavigateTo(nav);
			}
		}

		private void ListView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
		{
			// Cleared first so the menu never shows entries from a previous row.
			MenuListCircuit.Clear();
			IDTC item = _listView.SelectedItem as IDTC;
			// Always clear this height value to avoid that the contextMenu is not loaded.
			_listViewContextMenu.ClearValue(HeightProperty);

			// No context menu if there is no item in list view
			if (item == null) return;

			// If the wrapper returns null or an empty list, the menu height is set to 0 so it
			// opens with no visible content.
			ObservableCollection<INavigation> menus = _wrapper.GetMenuList(item);
			if (menus != null && menus.Count > 0)
			{
				foreach (INavigation nav in menus)
				{
					// The parent item's header ends up showing the Tag of the last entry in the
					// list.
					_navigationMenuCircuit.Header = nav.Tag;
					MenuListCircuit.Add(nav);
				}
			}
			else
			{
				_listViewContextMenu.Height = 0;
			}
		}

        private void OnListViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            IDTC dtc = _listView.SelectedItem as IDTC;

            if (dtc == null)
            {
                HasFreezeFrames = false;
                supervisionDTC.IsEnabled = false;
            }
            else
            {
                // Freeze-frame availability comes from the DTC's server, while the supervision
                // button follows the DTC's own flag.
                HasFreezeFrames = dtc.Server.HasFreezeFrames;
                supervisionDTC.IsEnabled = dtc.IsReadStatusDTC;
            }

            // With no selection CreateHtmlContent returns an empty string, so the viewer is given
            // empty content.
            string html = CreateHtmlContent(dtc);
            _webBrowser.TryParseHTML(html, false);
        }

        /// <summary>
        /// Builds the HTML shown for a DTC: heading, description, cause, optional notes and
        /// measures, with section titles taken from string resources.
        /// </summary>
        private string CreateHtmlContent(IDTC p)
        {
            if (p == null) return string.Empty;

            StringBuilder html = new StringBuilder();
            string fd = Resources["FaultDescription"] as string;
            string cs = Resources["Cause"] as string;
            string nt = Resources["Notes"] as string;
            string ms = Resources["Measures"] as string;

            html.Append(string.Format("<h1>{0}</h1><p></p>", p.Heading));
            html.Append(string.Format("<h2>{0}</h2>{1}", fd, p.FaultDescription));
            html.Append(string.Format("<h2>{0}</h2>{1}", cs, p.Cause));
            // The Notes section is added only when there is text for it; the other sections are
            // always present.
            if (string.IsNullOrEmpty(p.Notes) == false)
            {
                html.Append(string.Format("<h2>{0}</h2><p>{1}</p>", nt, p.Notes));
            }
            html.Append(string.Format("<h2>{0}</h2>{1}", ms, p.Measures));

            return html.ToString();
        }

        private void moreInfo_Click(object sender, RoutedEventArgs e)
        {
            if( _listView.SelectedItem == null )
                return;

            // A new dialog is created for each click, and the worker thread later reports into
            // this instance.
            _freezFrameDialog =  new FreezeFrame();
            _freezFrameDialog.Closed += FreezFrameDialog_Closed;

            // Turns the command off while the read runs; the dialog's Closed handler sets it back
            // to true.
            EnableFreezeFrame = false;

            IDTC dtc = _listView.SelectedItem as IDTC;
            if( dtc is IDTC )
            {
                var freezeFrameInfo = new FreezFrameInfo() { DTC = dtc, ViewHex = ViewHex };
                // QueueUserWorkItem returns false only when the item cannot be queued, which is
                // turned into an ApplicationException.
                bool start = ThreadPool.QueueUserWorkItem(ReadFreezeFrame, freezeFrameInfo);
                if( start == false )
                    throw new ApplicationException( "Failed to start ReadFreezeFrame thread.");
            }
        }

        private void FreezFrameDialog_Closed(object sender, EventArgs e)
        {
            EnableFreezeFrame = true;
            _freezFrameDialog.Closed += FreezFrameDialog_Closed;
        }

        /// <summary>
        /// Runs on a thread-pool thread: the wrapper reads the measurements for the DTC, which are
        /// attached to the info object and passed to the dialog's Update.
        /// </summary>
        private void ReadFreezeFrame(object stateObject)
        {
            FreezFrameInfo freezeFrameInfo = stateObject as FreezFrameInfo;
            if (freezeFrameInfo != null)
            {
                //download FreezeFrame
                Dictionary<string, IMeasurement> measurements = _wrapper.ReadFreezeFrame(freezeFrameInfo.DTC);
                freezeFrameInfo.Dictionary = measurements;

                //Let the Dialog know that data is pressent
                _freezFrameDialog.Update(freezeFrameInfo);
            }
        }

        /// <summary>
        /// Without a selection, the user either sees a message that no read-status DTCs exist or
        /// picks one from a modal window listing every DTC.
        /// </summary>
        private void supervisionDTC_Click(object sender, RoutedEventArgs e)
        {
            //No DTC in gridview
            if (_listView.Items.Count == 0 || _listView.SelectedIndex == -1)
            {
                ArrayList readStatusDTCs = _wrapper.GetReadStatusDTCs();
                if( readStatusDTCs.Count == 0 )
                {
                    string text = Resources["NoReadStatusDTCsInDB"].ToString();
                    ExtendedMessageBox messageBox = new ExtendedMessageBox();
                    messageBox.Show(text, string.Empty, ExtendedMessageBoxButton.OK, ExtendedMessageBoxImage.Information );
                    return;
                }
                
                // Owned by the main window so the modal window stays in front of it.
                SelectReadStatusDTC selectWindow = new SelectReadStatusDTC();
                selectWindow.DTCCombo.ItemsSource = _wrapper.GetAllDTCs();
                selectWindow.Owner = System.Windows.Application.Current.MainWindow;
                selectWindow.ShowDialog();
                return;
            }
            
            IDTC dtc = _listView.SelectedItem as IDTC;
            // The selected DTC is passed to the wrapper by its string form.
            if (dtc != null) _wrapper.ShowReadStatusDTCWindow(dtc.ToString());
        }

        private void UpdateListViewFilter(object sender, RoutedEventArgs e)
        {
            SetListViewFilter(!showInActive.IsChecked.Value, !showSecondary.IsChecked.Value);
        }

        /// <summary>
        /// Each flag set to true hides one kind of entry; both callers pass the negated check box
        /// states, so an unchecked box means that kind is hidden.
        /// </summary>
        private void SetListViewFilter(bool filterInActive, bool filterSecondary)
        {
            // Filtering works on the default collection view that the list view shares with its
            // ItemsSource.
            ListCollectionView listCollectionView =
                        CollectionViewSource.GetDefaultView(_listView.ItemsSource) as ListCollectionView;
            if (listCollectionView != null)
            {
                UFViewFilter filter = new UFViewFilter();
                filter.FilterInActive = filterInActive;
                filter.FilterSecondary = filterSecondary;
                listCollectionView.Filter = new Predicate<object>(filter.FilterItem);
                // Refresh applies the new predicate right away rather than waiting for the next
                // collection change.
                listCollectionView.Refresh();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        /// <summary>
        /// Runs for every button click under the control; only real column headers are handled, and
        /// the padding header beyond the last column is skipped.
        /// </summary>
        private void GridViewColumnHeaderClickedHandler(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader headerClicked = e.OriginalSource as GridViewColumnHeader;
            if (headerClicked != null && headerClicked.Role != GridViewColumnHeaderRole.Padding)
            {
                ListSortDirection direction;
                DataTemplateContainer dataTemplateContainer = null;

                // A different header always starts ascending, and repeated clicks on the same
                // header alternate, e.g. ascending, descending, ascending.
                if (headerClicked != _lastHeaderClicked)
                {
                    direction = ListSortDirection.Ascending;
                }
                else
                {
                    if (_lastDirection == ListSortDirection.Ascending)
                    {
                        direction = ListSortDirection.Descending;
                    }
                    else
                    {
                        direction = ListSortDirection.Ascending;
                    }
                }

                GridViewColumn column = headerClicked.Column;
                string[] path = null;
                // A column's sort paths are taken from its DisplayMemberBinding, or from its
                // TextSearch text when there is no such binding, and either may hold several names
                // separated by commas.
                var binding = column.DisplayMemberBinding as Binding;
                if (binding != null)
                {
                    path = binding.Path.Path.Split(',');
                }
                if (path == null)
                {
                    //If null then this column uses textsearch with ','-separated multiple bindings
                    path = TextSearch.GetText(column).Split(',');
                }

                SortDescriptionCollection sd = new SortDescriptionCollection();
                foreach (string s in path)
                {
                    sd.Add(new SortDescription(s, direction));
                }
                // Server name and ID are appended as ascending tie-breakers after the clicked
                // column's paths.
                sd.Add(new SortDescription("ServerName", ListSortDirection.Ascending));
                sd.Add(new SortDescription("ID", ListSortDirection.Ascending));
                GridViewSorting.Instance.Sort(sd, _listView.ItemsSource);

                // The dictionary indexer throws when the key is missing, so the first path of
                // every sortable column has to be one of the keys added in Initialize.
                dataTemplateContainer = headerDict[path[0]];
                if (direction == ListSortDirection.Ascending && dataTemplateContainer != null)
                {
                    headerClicked.Column.HeaderTemplate = dataTemplateContainer.Asc;
                }
                else if (dataTemplateContainer != null)
                {
                    headerClicked.Column.HeaderTemplate = dataTemplateContainer.Dsc;
                }

                if (_lastHeaderClicked != null && _lastHeaderClicked != headerClicked)
                {
                    // The previous column gets its unsorted template back, so only one header
                    // shows an arrow at a time.
                    _lastHeaderClicked.Column.HeaderTemplate = _lastDataTemplateContainer.Org;
                }

                _lastDataTemplateContainer = dataTemplateContainer;
                _lastHeaderClicked = headerClicked;
                _lastDirection = direction;
            }
        }

        private void ElViewDTC_Checked(object sender, EventArgs e)
        {
            ViewHex = true;
        }

        private void ElViewDTC_Unchecked(object sender, EventArgs e)
        {
            ViewHex = false;
        }



        /// <summary>
        /// Must be paired with UnsubscribeForExternalEvents; ModelLoaded and ViewClosing call the
        /// two.
        /// </summary>
        private void SubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<object>>("User.SortDTCList").Activated += DTCItemEvent;
            MenuEvents.MenuItems["MainMenuViewDTCinHex"].Checked += ElViewDTC_Checked;
            MenuEvents.MenuItems["MainMenuViewDTCinHex"].Unchecked += ElViewDTC_Unchecked;
        }

        private void UnsubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<object>>("User.SortDTCList").Activated -= DTCItemEvent;
            MenuEvents.MenuItems["MainMenuViewDTCinHex"].Checked -= ElViewDTC_Checked;
            MenuEvents.MenuItems["MainMenuViewDTCinHex"].Unchecked -= ElViewDTC_Unchecked;
        }

	}

    /// <summary>
    /// Predicate for the DTC collection view; items that are not IDTC are always hidden.
    /// </summary>
    public class UFViewFilter
    {
        public bool FilterInActive { get; set; }
        public bool FilterSecondary { get; set; }

        public bool FilterItem(object o)
        {
            IDTC curr = o as IDTC;
            if (curr != null)
            {
                // Example: with FilterInActive true and FilterSecondary false, an inactive primary
                // entry is hidden and an active secondary one is shown.
                if (FilterInActive && curr.IsActive == false)
                    return false;

                if (FilterSecondary && curr.IsPrimary == false)
                    return false;

                return true;
            }
            return false;
        }
    }
}
