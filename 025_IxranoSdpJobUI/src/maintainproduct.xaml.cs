/*
 * Sets the tabs and panels of the maintain-product job view from broker events whose value is a
 * type string. Handlers on "Product.TypeChanged" enable or disable the electrical view tabs and
 * show the panel that matches the type. The control and operational data handlers act only when
 * the sender's type is named ElectricalNavigatorModelWrapper. A handler on
 * "Product.Specification.TypeChanged" picks which specification panel is visible. A last handler
 * moves the selection off a tab that has just been disabled. The operational data tab's visibility
 * is fixed at construction from a setting, and four File menu items are enabled only while the
 * view is loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.ApplicationFramework;
using Ixrano.Sdp.Job.User;
using EBrokerMenuEvents = Ixrano.Sdp.EventBroker.MenuEvents;
using Ixrano.Sdp.ECU.UI;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;

namespace Ixrano.Sdp.Job.UI
{
    public partial class MaintainProduct : JobType
    {
        public MaintainProduct()
        {
            InitializeComponent();

            // Sets the operational data tab's Visibility from the ODMechEnabled setting. The
            // type-change handler later reads that Visibility to decide whether the tab may be
            // enabled.
            InitOperationalData();
        }

        ~MaintainProduct()
        {
            UnsubscribeForExternalEvents();
        }

        private void ElView_SetErrorCodeTabItemState(Object sender, GenericEventArgs<string> e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }
        }

        /// <summary>
        /// Hides all four description panels, then shows the one matching the type. "Product" shows
        /// its panel but leaves the description tab disabled. Any unknown type disables the tab
        /// with every panel hidden. Example: "Ecu" leaves the tab enabled with only ecuDescription
        /// visible.
        /// </summary>
        private void ElView_SetDescriptionTabItemState(Object sender, GenericEventArgs<string> e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            elDescriptionTab.IsEnabled = true;

            productDescription.Visibility = Visibility.Collapsed;
            ecuFamilyDescription.Visibility = Visibility.Collapsed;
            ecuDescription.Visibility = Visibility.Collapsed;
            serverDescription.Visibility = Visibility.Collapsed;

            switch (e.Value)
            {
                case "Product":
                    productDescription.Visibility = Visibility.Visible;
                    elDescriptionTab.IsEnabled = false;
                    break;
                case "EcuFamily":
                    ecuFamilyDescription.Visibility = Visibility.Visible;
                    break;
                case "Ecu":
                    ecuDescription.Visibility = Visibility.Visible;
                    break;
                case "Server":
                    serverDescription.Visibility = Visibility.Visible;
                    break;
                default:
                    elDescriptionTab.IsEnabled = false;
                    break;
            }
        }

        /// <summary>
        /// Events from any other sender leave the control tab exactly as it was. Otherwise only
        /// "Server" (server test panel) and "Circuit" (circuit IO panel) keep the tab enabled.
        /// </summary>
        private void ElView_SetControlTabItemState(Object sender, GenericEventArgs<string> e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            if (!IsElViewCall(sender))
            {
                return;
            }

            elControlTab.IsEnabled = true;

            serverTest.Visibility = Visibility.Collapsed;
            circuitShowIO.Visibility = Visibility.Collapsed;

            switch (e.Value)
            {
                case "Server":
                    serverTest.Visibility = Visibility.Visible;
                    break;
                case "Circuit":
                    circuitShowIO.Visibility = Visibility.Visible;
                    break;
                default:
                    elControlTab.IsEnabled = false;
                    break;
            }
        }

        /// <summary>
        /// The adjustment and property tabs always share one state: both are enabled for "Server"
        /// and disabled for any other type. This handler does not check the sender.
        /// </summary>
        private void ElView_SetAdjustmentTabItemState(Object sender, GenericEventArgs<string> e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            switch (e.Value)
            {
                case "Server":
                    elAdjustmentTab.IsEnabled = true;
                    elPropertyTab.IsEnabled = true;
                    break;
                default:
                    elAdjustmentTab.IsEnabled = false;
                    elPropertyTab.IsEnabled = false;
                    break;
            }
    }

        /// <summary>
        /// Collapses all six specification panels, then shows at most one. An unrecognised state,
        /// or null, leaves them all collapsed. The handler does not change whether any tab is
        /// enabled.
        /// </summary>
        private void SpecificationView_SetDescriptionTabItemState(Object sender, GenericEventArgs<string> e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            string newState = e.Value;

            piVehicleIdentification.Visibility = Visibility.Collapsed;
            piSpecificationOverview.Visibility = Visibility.Collapsed;
            piElRelatedFpc.Visibility = Visibility.Collapsed;
            piSpecViewLocalRebuild.Visibility = Visibility.Collapsed;
            piECUSpecificationDescription.Visibility = Visibility.Collapsed;
            piSopsRevision.Visibility = Visibility.Collapsed;

            if (newState == "ChassiCard")
            {
                piVehicleIdentification.Visibility = Visibility.Visible;
                return;
            }

            if (newState == "Overview")
            {
                piSpecificationOverview.Visibility = Visibility.Visible;
                return;
            }

            if (newState == "ElRelatedFpc")
            {
                piElRelatedFpc.Visibility = Visibility.Visible;
                return;
            }

            if (newState == "LocalRebuild")
            {
                piSpecViewLocalRebuild.Visibility = Visibility.Visible;
                return;
            }

            if (newState == "Ecu")
            {
                piECUSpecificationDescription.Visibility = Visibility.Visible;
                return;
            }

            if (newState == "Sops")
            {
                piSopsRevision.Visibility = Visibility.Visible;
            }
        }

        private void ElView_SetOperationalDataTabItemState(Object sender, GenericEventArgs<string> e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            // Like the control tab handler, this ignores senders other than the electrical
            // navigator. For any type other than "Server" the tab is disabled, even when the
            // setting made it visible.
            if (!IsElViewCall(sender))
            {
                return;
            }

            switch (e.Value)
            {
                case "Server":
                    // Enabled only when InitOperationalData left the tab visible.
                    elOperationalDataTab.IsEnabled = elOperationalDataTab.Visibility == Visibility.Visible;
                    break;
                default:
                    elOperationalDataTab.IsEnabled = false;
                    break;
            }
        }

        /// <summary>
        /// Returns early when nothing is selected or the selected tab is still enabled. Otherwise
        /// it walks backwards from the tab before the selection, wrapping from the first tab to the
        /// last, and selects the first enabled tab it finds. Example: with four tabs, tab 1
        /// selected and disabled, and tab 0 disabled, the search checks 0, wraps to 3, then tries
        /// 2. If no other tab is enabled, the loop stops on reaching the selected index and the
        /// selection stays put.
        /// </summary>
        private void UpdateSelection(TabControl tabCtrl)
        {
            int activeIndex = tabCtrl.SelectedIndex;

            if (activeIndex < 0)
            {
                return;
            }

            TabItem activeTabItem = tabCtrl.SelectedItem as TabItem;
            if (activeTabItem.IsEnabled)
            {
                return;
            }

            int index = activeIndex - 1; // Select the nearest enabled tab before this one, wrapping around to the last tab.
            Boolean found = false;

            while (index != activeIndex && !found)
            {
                if (index < 0)
                {// Wraps.
                    // The continue re-tests the loop condition. So when the selected tab is the
                    // last one, the wrapped index equals it and the search ends without a match.
                    index = tabCtrl.Items.Count - 1;
                    continue;
                }

                TabItem item = tabCtrl.Items.GetItemAt(index) as TabItem;
                if (item.IsEnabled)
                {
                    found = true;
                    // Setting found ends the loop with index still on the enabled tab, which is
                    // then selected.
                    continue;
                }

                index--;
            }

            if (found)
            {
                tabCtrl.SelectedIndex = index;
            }
        }

        private void ElView_UpdateSelection(Object sender, GenericEventArgs<string> e)
        {
            // Acts on the electrical view tab control El_Tab, not on the main tab control returned
            // by GetTabControl.
            UpdateSelection(El_Tab);
        }

        private void InitOperationalData()
        {
            Properties config = PropertiesHandler.CurrentSdp3ApplicationConfig;
            string setting = config.Setting("ODMechEnabled");
            // The comparison ignores case, so "true" or "TRUE" also show and enable the tab; any
            // other value collapses and disables it.
            if (setting.Equals("True", StringComparison.OrdinalIgnoreCase))
            {
                elOperationalDataTab.IsEnabled = true;
                elOperationalDataTab.Visibility = Visibility.Visible;
            }
            else
            {
                elOperationalDataTab.IsEnabled = false;
                elOperationalDataTab.Visibility = Visibility.Collapsed;
            }
        }

        protected override TabControl GetTabControl()
        {
            return _mainTabControl;
        }

        /// <summary>
        /// Five handlers share "Product.TypeChanged". ElView_UpdateSelection is attached last, so
        /// if the broker raises handlers in the order attached, it sees the enabled states the
        /// others have just set.
        /// </summary>
        protected override void SubscribeForExternalEvents()
        {
            // Enable Electrical View tabs.
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += new EventHandler<GenericEventArgs<String>>(ElView_SetErrorCodeTabItemState);
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += new EventHandler<GenericEventArgs<String>>(ElView_SetDescriptionTabItemState);
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += new EventHandler<GenericEventArgs<String>>(ElView_SetAdjustmentTabItemState);
            EventManager.Event<GenericEventArgs<String>>("Product.Specification.TypeChanged").Activated += new EventHandler<GenericEventArgs<String>>(SpecificationView_SetDescriptionTabItemState);

            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += new EventHandler<GenericEventArgs<String>>(ElView_SetControlTabItemState);

            // Set enable state for the Operational Data tab
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += new EventHandler<GenericEventArgs<String>>(ElView_SetOperationalDataTabItemState);

            // Adjust the tab state if the tab is disabled.
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += new EventHandler<GenericEventArgs<String>>(ElView_UpdateSelection);
        }

        /// <summary>
        /// Each removal builds a new delegate from the same method. Delegate removal matches by
        /// target and method, so this detaches the handler added in SubscribeForExternalEvents. The
        /// event name and handler pairs here must match that method's, or handlers stay attached.
        /// </summary>
        protected override void UnsubscribeForExternalEvents()
        {
            // Disable Electrical View tabs.
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= new EventHandler<GenericEventArgs<String>>(ElView_SetErrorCodeTabItemState);
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= new EventHandler<GenericEventArgs<String>>(ElView_SetDescriptionTabItemState);
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= new EventHandler<GenericEventArgs<String>>(ElView_SetAdjustmentTabItemState);
            EventManager.Event<GenericEventArgs<String>>("Product.Specification.TypeChanged").Activated -= new EventHandler<GenericEventArgs<String>>(SpecificationView_SetDescriptionTabItemState);

            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= new EventHandler<GenericEventArgs<String>>(ElView_SetControlTabItemState);

            // Disable Operational Data tab.
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= new EventHandler<GenericEventArgs<String>>(ElView_SetOperationalDataTabItemState);

            // Adjust the tab state if the tab is disabled.
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= new EventHandler<GenericEventArgs<String>>(ElView_UpdateSelection);
        }



        private Boolean IsElViewCall(Object sender)
        {
            // Compares only the simple type name, so a type named ElectricalNavigatorModelWrapper
            // in any namespace passes.
            Type senderType = sender.GetType();

            if (senderType.Name == "ElectricalNavigatorModelWrapper")
            {
                return true;
            }

            return false;
        }

        private void maintain_Loaded(object sender, RoutedEventArgs e)
        {
            // These four menu items are enabled only while this view is loaded; the Unloaded
            // handler turns the same four off.
            EBrokerMenuEvents.MenuItems["MainMenuFileEndJob"].IsEnabled = true;
            EBrokerMenuEvents.MenuItems["MainMenuFilePrint"].IsEnabled = true;
            EBrokerMenuEvents.MenuItems["MainMenuFileSave"].IsEnabled = true;
            EBrokerMenuEvents.MenuItems["MainMenuFileOpen"].IsEnabled = true;
        }

        private void maintain_Unloaded(object sender, RoutedEventArgs e)
        {
            EBrokerMenuEvents.MenuItems["MainMenuFileEndJob"].IsEnabled = false;
            EBrokerMenuEvents.MenuItems["MainMenuFilePrint"].IsEnabled = false;
            EBrokerMenuEvents.MenuItems["MainMenuFileSave"].IsEnabled = false;
            EBrokerMenuEvents.MenuItems["MainMenuFileOpen"].IsEnabled = false;
        }
    }
}
