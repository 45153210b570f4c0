/*
 * Connects the main window's menu to the components without either one referencing the other. A
 * fixed set of handlers is created once, keyed by menu item name. The window's click and check
 * handlers look up the item by the sending MenuItem's Name, and components subscribe to that
 * handler. The three static events carry state changes in the opposite direction, to the window
 * side.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Ixrano.Sdp.EventBroker
{
    /// <summary>
    /// Relays the main menu: the menu items of the main window raise their clicks here, the
    /// components subscribe to MenuItems[name], and changes the components make to a handler are
    /// broadcast back to the main window.
    /// </summary>
    public static class MenuEvents
    {
        /// <summary>
        /// One handler per menu item of the main window, keyed by the item's x:Name.
        /// </summary>
        public static readonly Dictionary<string, MenuItemHandler> MenuItems = new Dictionary<string, MenuItemHandler>();

        public static event EventHandler<VisibilityChangedEventArgs> MenuItemVisibilityChanged;

        public static event EventHandler<IsEnabledChangedEventArgs> MenuItemIsEnabledChanged;

        public static event EventHandler<IsCheckedChangedEventArgs> MenuItemIsCheckedChanged;

        static MenuEvents()
        {
            // The set is fixed when the class is first used. A component that asks for a name
            // outside it gets a KeyNotFoundException from the dictionary, and a repeated name here
            // would make Add throw, so the type would fail to initialise.
            foreach (var name in new[]
                {
                    "MainMenuFileOpen", "MainMenuFileSave", "MainMenuFileSaveSops", "MainMenuFilePrint", "MainMenuFileSnapshot",
                    "MainMenuFileDemo", "MainMenuFileDemoOpen", "MainMenuFileDemoEnd", "MainMenuFileEndJob", "MainMenuFileExit",
                    "MainMenuViewSearchDialog", "MainMenuViewSearchDTC", "MainMenuViewSearchDTCVehicle", "MainMenuViewDTCinHex",
                    "MainMenuViewEmissionDTC", "MainMenuViewConnectionInfo", "MainMenuViewVCI", "MainMenuViewLicense",
                    "MainMenuChangeSoftwareKey", "MainMenuInstallLicense", "MainMenuConnection", "MainMenuConnectToWirelessVCI",
                    "MainMenuDisconnectFromWirelessVCI", "MainMenuLocateVCI", "MainMenuSettingsStartVCIConfigurator",
                    "MainMenuImmo", "MainMenuLockEcu", "MainMenuLas", "MainMenuCooEmsLas", "MainMenuSearchCompleteCode",
                    "MenuItemOperationalData", "MainMenuHelpAbout", "MainMenuHelpFrasInfo", "MainMenuHelpUserManual",
                    "MainMenuHelpReleaseNotes", "MainMenuHelpProblemInfo",
                })
            {
                MenuItems.Add(name, new MenuItemHandler(name));
            }
        }

        public static void RaiseMenuItemClicked(object sender, RoutedEventArgs e)
        {
            // Has the shape of a WPF Click handler. The sender must be a MenuItem whose Name is in
            // MenuItems; otherwise the cast throws InvalidCastException or the lookup throws
            // KeyNotFoundException.
            MenuItems[((MenuItem)sender).Name].OnClicked(sender, e);
        }

        public static void RaiseMenuItemChecked(object sender, RoutedEventArgs e)
        {
            // Uses the same lookup as clicks; checking and unchecking go to separate handler
            // methods.
            MenuItems[((MenuItem)sender).Name].OnMenuItemChecked(sender, e);
        }

        public static void RaiseMenuItemUnchecked(object sender, RoutedEventArgs e)
        {
            MenuItems[((MenuItem)sender).Name].OnMenuItemUnchecked(sender, e);
        }

        public static void RaiseVisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            // Copying the delegate first means that a handler removed on another thread between
            // the null check and the call cannot cause a NullReferenceException.
            EventHandler<VisibilityChangedEventArgs> handler = MenuItemVisibilityChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public static void RaiseIsEnabledChanged(object sender, IsEnabledChangedEventArgs e)
        {
            // Uses the same copy-then-call pattern as RaiseVisibilityChanged; with no subscriber,
            // the change is simply dropped.
            EventHandler<IsEnabledChangedEventArgs> handler = MenuItemIsEnabledChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public static void RaiseIsCheckedChanged(object sender, IsCheckedChangedEventArgs e)
        {
            EventHandler<IsCheckedChangedEventArgs> handler = MenuItemIsCheckedChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
    }
}
