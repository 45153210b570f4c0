using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Ixrano.Sdp.EventBroker.CommonEventArgs;

namespace Ixrano.Sdp.EventBroker
{
    /// <summary>
    /// The Menu handler class is used for handling all menu events posed by the menu items
    /// as Clicked, Checked, Unchecked, VisibilityChanged, IsEnabledChanged and IsCheckedChanged
    /// </summary>
    public sealed class MenuItemHandler
    {
        #region Private Variables

        /// <summary>
        /// The name of the MenuItemHandler
        /// </summary>
        private string _name;

        /// <summary>
        /// Indicates whether the MenuItemHandler is Enabled or Disabled
        /// </summary>
        private bool _enabled;

        /// <summary>
        /// Indicates whether the MenuItemHandler is Checked or Unchecked
        /// </summary>
        private bool _isChecked;

        /// <summary>
        /// Event handler used when a Menu Button is clicked
        /// </summary>
        private EventHandler<EventArgs> _menuItemClicked;

        /// <summary>
        /// Event handler used when a Menu item is Checked
        /// </summary>
        private EventHandler<EventArgs> _menuItemChecked;

        /// <summary>
        /// Event handler used when a Menu item is Unchecked
        /// </summary>
        private EventHandler<EventArgs> _menuItemUnchecked;

        /// <summary>
        /// Event handler used when a menu item Visibility is changed
        /// </summary>
        private EventHandler<EventArgs> _menuItemVisibilityChanged;

        /// <summary>
        /// Event handler used when a Menu item IsEnabled is changed
        /// </summary>
        private EventHandler<EventArgs> _menuItemIsEnabledChanged;

        /// <summary>
        /// Event handler used when a Menu item IsChecked is changed
        /// </summary>
        private EventHandler<EventArgs> _menuItemIsCheckedChanged;

        #endregion Private Variables

        #region Properties

        /// <summary>
        /// Gets the Name of the MenuItemHandler
        /// </summary>
        public String Name
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// Sets the Visibility of the MenuItemHandler
        /// </summary>
        public Visibility Visibility
        {
            // This property is write-only and no visibility is stored. Every assignment raises the
            // change through OnVisibilityChanged, even when the value is the same as before.
            set
            {
                OnVisibilityChanged(this, new VisibilityChangedEventArgs(value, _name));
            }
        }

        /// <summary>
        /// Gets or sets whether the MenuItemHandler is Enabled or disabled
        /// </summary>
        public Boolean IsEnabled
        {
            get
            {
                return _enabled;
            }
            // The getter returns the value stored by OnIsEnabledChanged. Assigning the same value
            // again still broadcasts and notifies subscribers.
            set
            {
                OnIsEnabledChanged(this, new IsEnabledChangedEventArgs(value, _name));
            }
        }

        /// <summary>
        /// Gets or sets whether the MenuItemHandler is Checked or Unchecked
        /// </summary>
        public Boolean IsChecked
        {
            get { return _isChecked; }
            // As with IsEnabled, the stored state changes only through OnIsCheckedChanged, and
            // every assignment raises the events.
            set
            {
                OnIsCheckedChanged(this, new IsCheckedChangedEventArgs(value, _name));
            }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes the MenuItemHandler object with a supplied name
        /// </summary>
        /// <param name="name">The name of the Menu</param>
        public MenuItemHandler(string name)
        {
            _name = name;
        }

        #endregion Constructor

        #region Event Handlers

        /// <summary>
        /// Event that posed when a button is clicked
        /// </summary>
        public event EventHandler<EventArgs> Clicked
        {
            // Synchronized locks on this instance, so concurrent adds and removes on the same
            // handler cannot lose a subscriber. The same applies to every accessor below.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _menuItemClicked += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _menuItemClicked -= value;
            }
        }

        /// <summary>
        /// Event that is posed when a MenuItem is Checked
        /// </summary>
        public event EventHandler<EventArgs> Checked
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _menuItemChecked += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _menuItemChecked -= value;
            }
        }

        /// <summary>
        /// Event that is posed when a MenuItem is Unchecked
        /// </summary>
        public event EventHandler<EventArgs> Unchecked
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _menuItemUnchecked += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _menuItemUnchecked -= value;
            }
        }

        /// <summary>
        /// Event that is posed when a MenuItem Visibility Changes
        /// </summary>
        public event EventHandler<EventArgs> VisibilityChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _menuItemVisibilityChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _menuItemVisibilityChanged -= value;
            }
        }

        /// <summary>
        /// Event that is posed when a MenuItem IsEnabled Changes
        /// </summary>
        public event EventHandler<EventArgs> IsEnabledChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _menuItemIsEnabledChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _menuItemIsEnabledChanged -= value;
            }
        }

        /// <summary>
        /// Event that is posed when a MenuItem IsChecked Changes
        /// </summary>
        public event EventHandler<EventArgs> IsCheckedChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _menuItemIsCheckedChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _menuItemIsCheckedChanged -= value;
            }
        }

        #endregion Event Handlers

        #region Event Handler Invoke

        /// <summary>
        /// The event handler for the Menu item Clicked Event
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The events args object</param>
        public void OnClicked(object sender, EventArgs e)
        {
            // Clicks are raised only to local subscribers and are not passed to MenuEvents. With
            // no subscriber the call does nothing.
            if (_menuItemClicked != null)
            {
                _menuItemClicked(sender, e);
            }
        }

        /// <summary>
        /// The event handler for the Menu item Checked Event
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The events args object</param>
        public void OnMenuItemChecked(object sender, EventArgs e)
        {
            // The stored checked state is refreshed only when a Checked subscriber exists. Without
            // one, IsChecked keeps its earlier value.
            if (_menuItemChecked != null)
            {
                // The sender must be a MenuItem. Anything else makes the cast yield null, and
                // reading IsChecked then throws.
                MenuItem item = sender as MenuItem;
                _isChecked = item.IsChecked;
                _menuItemChecked(sender, e);
            }
        }

        /// <summary>
        /// The event handler for the Menu item Unchecked Event
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The events args object</param>
        public void OnMenuItemUnchecked(object sender, EventArgs e)
        {
            // The same rules as OnMenuItemChecked apply: the sender must be a MenuItem, and the
            // state is refreshed only when Unchecked has subscribers.
            if (_menuItemUnchecked != null)
            {
                MenuItem item = sender as MenuItem;
                _isChecked = item.IsChecked;
                _menuItemUnchecked(sender, e);
            }
        }

        /// <summary>
        /// The event handler for the Menu item VisibilityChanged Event
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The events args object</param>
        public void OnVisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            // The central broadcaster is raised first and regardless of local subscribers. Local
            // handlers run afterwards with the same sender and arguments.
            MenuEvents.RaiseVisibilityChanged(sender, e);
            if (_menuItemVisibilityChanged != null)
            {
                _menuItemVisibilityChanged(sender, e);
            }
        }

        /// <summary>
        /// The event handler for the Menu item IsEnabledChanged Event
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The events args object</param>
        public void OnIsEnabledChanged(object sender, IsEnabledChangedEventArgs e)
        {
            // The state is stored before anything is raised, so MenuEvents listeners and local
            // subscribers reading IsEnabled already see the new value.
            _enabled = e.IsEnabled;
            MenuEvents.RaiseIsEnabledChanged(sender, e);
            if (_menuItemIsEnabledChanged != null)
            {
                _enabled = e.IsEnabled;
                _menuItemIsEnabledChanged(sender, e);
            }
        }

        /// <summary>
        /// The event handler for the Menu item IsCheckedChanged Event
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The events args object</param>
        public void OnIsCheckedChanged(object sender, IsCheckedChangedEventArgs e)
        {
            // As in OnIsEnabledChanged, the state is stored before broadcasting, so listeners
            // reading IsChecked see e.IsChecked. Unlike OnMenuItemChecked, this path updates the
            // state even with no local subscribers.
            _isChecked = e.IsChecked;
            MenuEvents.RaiseIsCheckedChanged(sender, e);
            if (_menuItemIsCheckedChanged != null)
            {
                _isChecked = e.IsChecked;
                _menuItemIsCheckedChanged(sender, e);
            }
        }

        #endregion Event Handler Invoke
    }
}
