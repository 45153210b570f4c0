/*
 * Drives the repair job view's tab pages from navigator events. When a node of a given type is
 * picked in the user function, electrical or specification navigator, handlers enable or disable
 * tab pages and show the one description or control panel that fits that node type. Every handler
 * listens to "Product.TypeChanged" except the specification one, which listens to
 * "Product.Specification.TypeChanged", and most handlers filter by the sender's runtime type name
 * so that only their own navigator touches their tabs. Two selection handlers, added after the
 * state handlers, move a selected tab that became disabled onto an enabled one. Two configuration
 * settings decide at construction whether the logger and operational data tabs can appear, and
 * loading or unloading the view toggles four file menu items and the job type subscription.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Ixrano.Sdp.EventBroker;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;

namespace Ixrano.Sdp.Job.UI
{
    /// <summary>
    /// The main GUI scope for repair product usage.
    /// </summary>
    public partial class repairProduct : JobType
    {
        #region Constructors

        /// <summary>
        ///  Constructor
        /// </summary>
        public repairProduct()
        {
            // InitializeComponent must run first, because the named controls used below
            // (UF_childTabControl, elLoggerTab, elOperationalDataTab) are only assigned by it and
            // are null before.
            InitializeComponent();

            // This subscription is made in the constructor, removed on Unloaded and made again on
            // Loaded, not in UnsubscribeForExternalEvents.
            EventManager.Event<GenericEventArgs<String>>("Job.JobType").Activated += new EventHandler<GenericEventArgs<String>>(JobTypeChanged);
            // Stores the child tab control's current selection in this view's own Tag;
            // UF_childTabControl_SelectionChanged later writes to the child control's Tag instead,
            // and nothing in this class updates this value again.
            Tag = UF_childTabControl.SelectedItem;

            // Both init steps read the current application configuration once, and the visibility
            // they set is the baseline that the logger and operational data handlers later test.
            InitIoLogger();
            InitOperationalData();
        }

        #endregion Constructors

        #region Event handlers

        /// <summary>
        /// Set activation of tab item based on event and value
        /// </summary>
        private void UserFunctionView_SetErrorCodeTabItemState(object sender, GenericEventArgs<String> e)
        {
            // A null event argument is rejected with ArgumentNullException before anything else,
            // the same guard every Set handler in this class starts with.
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }
        }

        /// <summary>
        /// Set activation of tab item based on event and value
        /// </summary>
        private void UserFunctionView_SetDescriptionTabItemState(object sender, GenericEventArgs<String> e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            // The sender must be the functional navigator wrapper. The same event is also handled
            // for the electrical navigator, and without this check its node types would reset the
            // user function tabs.
            if (false == IsUserFunctionViewCall(sender))
            {
                return;
            }

            String value = e.Value;
            
            //Hide everything as default
            ufDescriptionTab.IsEnabled = true;
            ufProductDescription.Visibility = Visibility.Hidden;
            ufFunctionCategoryDescription.Visibility = Visibility.Hidden;
            ufUserFunctionDescription.Visibility = Visibility.Hidden;

            // At most one panel ends up visible. For "Product" the product description is shown
            // yet the tab itself is disabled; for "UserFunction" only ufUserFunctionDescription
            // becomes visible, and the tab stays enabled from the reset above.
            if (value == "Product")
            {
                ufProductDescription.Visibility = Visibility.Visible;

                ufDescriptionTab.IsEnabled = false;
            }
            if (value == "UserFunctionCategory")
            {
                ufFunctionCategoryDescription.Visibility = Visibility.Visible;
            }
            if (value == "UserFunction")
            {
                ufUserFunctionDescription.Visibility = Visibility.Visible;
            }

            // Any other value, for example "UseCase", leaves all three panels hidden and disables
            // the tab.
            if ((value != "Product") && (value != "UserFunctionCategory") && (value != "UserFunction"))
            {
                ufDescriptionTab.IsEnabled = false;
            }
        }


        /// <summary>
        /// Set activation of tab item based on event and value
        /// </summary>
        private void UserFunctionView_SetControlTabItemState(object sender, GenericEventArgs<String> e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            if (false == IsUserFunctionViewCall(sender))
            {
                return;
            }

            String value = e.Value;

            // The control tab is enabled for the same three node types that enable the description
            // panels; every other value, including null, disables it.
            if ((value == "UserFunction") || (value == "UserFunctionCategory") || (value == "Product"))
            {
                ufControlTab.IsEnabled = true;
            }
            else
            {
                ufControlTab.IsEnabled = false;
            }
        }

        /// <summary>
        /// Set activation of tab item based on event and value
        /// </summary>
        private void UserFunctionView_SetFunctionDiagramTabItemState(object sender, GenericEventArgs<String> e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            if (false == IsUserFunctionViewCall(sender))
            {
                return;
            }

            String value = e.Value;
            // The function diagram tab is tied to "UseCase" alone, a value that disables the
            // description and control tabs, so for any one event value the diagram and those tabs
            // are never enabled together.
            if (value == "UseCase")
            {
                ufUserFunctionDiagramTab.IsEnabled = true;
            }
            else
            {
                ufUserFunctionDiagramTab.IsEnabled = false;
            }
        }

        /// <summary>
        /// Set activation of tab item based on event and value
        /// </summary>
        private void UserFunctionView_SetAdjustmentTabItemState(object sender, GenericEventArgs<String> e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            if (false == IsUserFunctionViewCall(sender))
            {
                return;
            }

            String value = e.Value;

            // Same rule as the control tab: enabled for "UserFunction", "UserFunctionCategory" or
            // "Product", and disabled for anything else.
            if ((value == "UserFunction") || (value == "UserFunctionCategory") || (value == "Product"))
            {
                ufUserAdjustmentDiagramTab.IsEnabled = true;
            }
            else
            {
                ufUserAdjustmentDiagramTab.IsEnabled = false;
            }
        }

        /// <summary>
        /// Set activation of tab item based on event and value
        /// </summary>
        private void ElView_SetErrorCodeTabItemState(object sender, GenericEventArgs<String> e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

        }

        /// <summary>
        /// Set activation of tab item based on event and value
        /// </summary>
        private void ElView_SetDescriptionTabItemState(object sender, GenericEventArgs<String> e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            // Accepts only the electrical navigator wrapper as sender, mirroring the check in the
            // user function handlers.
            if (false == IsElViewCall(sender))
            {
                return;
            }

            // Starts from an enabled tab with all four panels hidden, then reveals at most one. As
            // with the user function description, a "Product" node shows its panel but disables
            // the tab.
            elDescriptionTab.IsEnabled = true;
            productDescription.Visibility = Visibility.Hidden;
            ecuFamilyDescription.Visibility = Visibility.Hidden;
            ecuDescription.Visibility = Visibility.Hidden;
            serverDescription.Visibility = Visibility.Hidden;

            String value = e.Value;
            if (value == "Product")
            {
                productDescription.Visibility = Visibility.Visible;
                elDescriptionTab.IsEnabled = false;
            }
            if (value == "EcuFamily")
            {
                ecuFamilyDescription.Visibility = Visibility.Visible;
            }
            if (value == "Ecu")
            {
                ecuDescription.Visibility = Visibility.Visible;
            }
            if (value == "Server")
            {
                serverDescription.Visibility = Visibility.Visible;
            }

            // A "Circuit" node, for instance, matches none of the four names, so nothing is shown
            // and the tab is disabled.
            if ((value != "Product") && (value != "EcuFamily") && (value != "Ecu") && (value != "Server"))
            {
                elDescriptionTab.IsEnabled = false;
            }
        }

        /// <summary>
        /// Set activation of tab item based on event and value
        /// </summary>
        private void ElView_SetControlTabItemState(object sender, GenericEventArgs<String> e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            if (false == IsElViewCall(sender))
            {
                return;
            }

            // The tab starts enabled and only the final else disables it. "Server" shows the
            // server test panel, "Circuit" shows the IO panel, and any other value disables the
            // tab with both panels hidden.
            elControlTab.IsEnabled = true;
            serverTest.Visibility = Visibility.Hidden;
            circuitShowIO.Visibility = Visibility.Hidden;

            String value = e.Value;
            if (value == "Server")
            {
                serverTest.Visibility = Visibility.Visible;
            }
            else if (value == "Circuit")
            {
                circuitShowIO.Visibility = Visibility.Visible;
            }
            else
            {
                elControlTab.IsEnabled = false;
            }
        }

        /// <summary>
        /// Set activation of tab item based on event and value
        /// </summary>
        private void ElView_SetPlacementTabItemState(object sender, GenericEventArgs<String> e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            if (false == IsElViewCall(sender))
            {
                return;
            }

            String value = e.Value;
            // "Ecu" and "Circuit" both enable the placement tab; every other value disables it.
            if (value == "Ecu")
            {
                elPlacementTab.IsEnabled = true;
            }
            else if (value == "Circuit")
            {
                elPlacementTab.IsEnabled = true;
            }
            else
            {
                elPlacementTab.IsEnabled = false;
            }
        }

        /// <summary>
        /// Set activation of tab item based on event and value
        /// </summary>
        private void ElView_SetComponentTabItemState(object sender, GenericEventArgs<String> e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            if (false == IsElViewCall(sender))
            {
                return;
            }

            // Same pattern as the control tab, with "Ecu" showing the pin list and "Circuit" the
            // component view.
            elComponentTab.IsEnabled = true;
            showPinList.Visibility = Visibility.Hidden;
            showComponents.Visibility = Visibility.Hidden;

            String value = e.Value;
            if (value == "Ecu")
            {
                showPinList.Visibility = Visibility.Visible;
            }
            else if (value == "Circuit")
            {
                showComponents.Visibility = Visibility.Visible;
            }
            else
            {
                elComponentTab.IsEnabled = false;
            }
        }

        /// <summary>
        /// Set activation of tab item based on event and value
        /// </summary>
        private void ElView_SetAdjustmentTabItemState(object sender, GenericEventArgs<String> e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            if (false == IsElViewCall(sender))
            {
                return;
            }

            // Unlike the other handlers, this one starts from a disabled state and also drives the
            // property tab. A "Server" node enables both the adjustment and property tabs and
            // shows the server adjustment panel; any other value leaves both tabs disabled and the
            // panel hidden.
            elAdjustmentTab.IsEnabled = false;
            serverAdjustment.Visibility = Visibility.Hidden;

            elPropertyTab.IsEnabled = false;

            String value = e.Value;
            if (value == "Server")
            {
                serverAdjustment.Visibility = Visibility.Visible;
                elPropertyTab.IsEnabled = true;
                elAdjustmentTab.IsEnabled = true;
            }
        }

        /// <summary>
        /// Set activation of tab item based on event and value
        /// </summary>
        private void ElView_SetLoggerTabItemState(object sender, GenericEventArgs<String> e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            if (false == IsElViewCall(sender))
            {
                return;
            }

            String value = e.Value;
            // The logger tab is enabled only for a Product node, and only when InitIoLogger left it
            // visible because the IoLoggerEnabled setting is on.
            if (value == "Product" && elLoggerTab.Visibility == Visibility.Visible)
            {
                elLoggerTab.IsEnabled = true;
            }
            else
            {
                elLoggerTab.IsEnabled = false;
            }
        }

        /// <summary>
        /// Set activation of tab item based on event and value
        /// </summary>
        private void ElView_SetOperationalDataTabItemState(object sender, GenericEventArgs<String> e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            if (false == IsElViewCall(sender))
            {
                return;
            }

            String value = e.Value;
            // Enabled only for a Server node, and like the logger tab only when the ODMechEnabled
            // setting left it visible.
            if (value == "Server" && elOperationalDataTab.Visibility == Visibility.Visible)
            {
                elOperationalDataTab.IsEnabled = true;
            }
            else
            {
                elOperationalDataTab.IsEnabled = false;
            }
        }

        /// <summary>
        /// Set activation of tab item based on event and value
        /// </summary>
        private void SpecificationView_SetDescriptionTabItemState(object sender, GenericEventArgs<String> e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            // There is no sender check, since this handler is attached only to
            // "Product.Specification.TypeChanged". It switches panel visibility and never changes
            // a tab's enabled state.
            String value = e.Value;
            
            piVehicleIdentification.Visibility = Visibility.Hidden;
            piSpecificationOverview.Visibility = Visibility.Hidden;
            piElRelatedFpc.Visibility = Visibility.Hidden;
            piSpecViewLocalRebuild.Visibility = Visibility.Hidden;
            piECUSpecificationDescription.Visibility = Visibility.Hidden;
            piSopsRevision.Visibility = Visibility.Hidden;

            // At most one panel becomes visible and each match returns at once; an unknown value,
            // or null, leaves all six hidden.
            if (value == "ChassiCard")
            {
                piVehicleIdentification.Visibility = Visibility.Visible;
                return;
            }
            if (value == "Overview")
            {
                piSpecificationOverview.Visibility = Visibility.Visible;
                return;
            }
            if (value == "ElRelatedFpc")
            {
                piElRelatedFpc.Visibility = Visibility.Visible;
                return;
            }
            if (value == "LocalRebuild")
            {
                piSpecViewLocalRebuild.Visibility = Visibility.Visible;
                return;
            }
            if (value == "Ecu")
            {
                piECUSpecificationDescription.Visibility = Visibility.Visible;
                return;
            }
            if (value == "Sops")
            {
                piSopsRevision.Visibility = Visibility.Visible;
                return;
            }
        }

        /// <summary>
        /// Update tabcontrol selection by choosing first available tabitem.
        /// </summary>
        private void UpdateSelection(TabControl tabCtrl)
        {
            // A selected index of -1 means nothing is selected, and the method then does nothing.
            int selectedIndex = tabCtrl.SelectedIndex;
            if (0 <= selectedIndex)
            {
                TabItem selectedTabItem = tabCtrl.SelectedItem as TabItem;
                // Only a selected tab that is now disabled is moved; an enabled selection is kept
                // as it is.
                if (null != selectedTabItem && false == selectedTabItem.IsEnabled)
                {
                    // The search walks backwards from the tab before the selected one, wrapping
                    // from -1 to the last tab. It stops on the first enabled TabItem or when it
                    // comes back to the selected index. Example with four tabs, tab 2 selected and
                    // disabled, tabs 1 and 0 disabled and tab 3 enabled: index 1, then 0, then -1
                    // wraps to 3, which is enabled, so tab 3 is selected.
                    int index = selectedIndex-1;
                    bool found = false;
                    while (index != selectedIndex && found == false)
                    {
                        if (index < 0)
                        {
                            // The wrap step only resets the index. The item at Count - 1 is tested
                            // on the next pass, unless it is the selected tab, in which case the
                            // loop ends.
                            index = tabCtrl.Items.Count - 1;
                        }
                        else
                        {
                            TabItem tabItem = tabCtrl.Items.GetItemAt(index) as TabItem;
                            if (null != tabItem && tabItem.IsEnabled == true)
                            {
                                found = true;
                            }
                            else
                            {
                                index--;
                            }
                        }
                    }
                
                    // If no other tab is enabled, the loop ends back at the selected index with
                    // found false, and the disabled tab stays selected.
                    if (found)
                    {
                        tabCtrl.SelectedIndex = index;
                    }

                }
            }
        }

        /// <summary>
        /// Update tabcontrol selection by choosing first available tabitem.
        /// </summary>
        private void UserFunctionView_UpdateSelection(object sender, GenericEventArgs<String> e)
        {
            // Ignores sender and value and runs for every "Product.TypeChanged" from either
            // navigator. It is added after the state handlers, so if the event calls handlers in
            // the order they were added, the tabs' enabled states are already current when the
            // selection is checked.
            UpdateSelection(UF_childTabControl);
        }

        /// <summary>
        /// Update tabcontrol selection by choosing first available tabitem.
        /// </summary>
        private void ElView_UpdateSelection(object sender, GenericEventArgs<String> e)
        {
            // Same as the user function version, but for the electrical tab control.
            UpdateSelection(El_Tab);
        }

        /// <summary>
        /// Read from properties if IO logger tab should be visible.
        /// </summary>
        private void InitIoLogger()
        {
            Sdp.ApplicationFramework.Properties properties = null;
            
            // Reads the setting from the current application configuration. The comparison ignores
            // case, so "true" and "TRUE" also count, while any other text turns the tab off.
            properties = Ixrano.Sdp.ApplicationFramework.PropertiesHandler.CurrentSdp3ApplicationConfig;

            string enabledStr = properties.Setting("IoLoggerEnabled");

            if (enabledStr.Equals("True", StringComparison.OrdinalIgnoreCase))
            {
                elLoggerTab.IsEnabled = true;
                elLoggerTab.Visibility = Visibility.Visible;
            }
            else
            {
                elLoggerTab.IsEnabled = false;
                // Collapsed removes the tab from layout, and ElView_SetLoggerTabItemState then
                // keeps it disabled because it only enables a visible tab.
                elLoggerTab.Visibility = Visibility.Collapsed; 
            }
        }

        /// <summary>
        /// Does the same as InitIoLogger, but for the operational data tab and the "ODMechEnabled"
        /// setting.
        /// </summary>
        private void InitOperationalData()
        {
            Sdp.ApplicationFramework.Properties properties = null;

            properties = Ixrano.Sdp.ApplicationFramework.PropertiesHandler.CurrentSdp3ApplicationConfig;
            string enabledStr = properties.Setting("ODMechEnabled");

            if (enabledStr.Equals("True", StringComparison.OrdinalIgnoreCase))
            {
                elOperationalDataTab.IsEnabled = true;
                elOperationalDataTab.Visibility = Visibility.Visible;
            }
            else
            {
                elOperationalDataTab.IsEnabled = false;
                // This tab is Hidden rather than Collapsed when off, so it keeps its layout space
                // while still failing the Visible test in ElView_SetOperationalDataTabItemState.
                elOperationalDataTab.Visibility = Visibility.Hidden;
            }
        }


        /// <summary>
        /// Returns true if sender object has matching type, else false
        /// </summary>  
        private bool IsUserFunctionViewCall(object sender)
        {
            // Only the type's short Name is compared, not its namespace or assembly, and a null
            // sender makes GetType throw NullReferenceException.
            System.Type t = sender.GetType();
            if (t.Name == "FunctionalNavigatorModelWrapper")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true if sender object has matching type, else false
        /// </summary>  
        private bool IsElViewCall(object sender)
        {
            // Same name test as IsUserFunctionViewCall, for the electrical navigator wrapper.
            System.Type t = sender.GetType();
            if (t.Name == "ElectricalNavigatorModelWrapper")
            {
                return true;
            }
            return false;
        }


        #endregion Event handlers

        #region JobType members

        /// <summary>
        /// The main tab control
        /// </summary>
        protected override TabControl GetTabControl()
        {
            // Supplies the JobType base with this view's top-level tab control.
            return _mainTabControl;
        }

        /// <summary>
        /// Unsubsribes from various external application events.
        /// </summary>
        protected override void UnsubscribeForExternalEvents()
        {
            // Each removal here matches one addition in SubscribeForExternalEvents, and the two
            // lists must stay in step: a handler added without a matching removal keeps reacting
            // after the view unsubscribes. "Job.JobType" is handled separately, in the constructor
            // and the Loaded and Unloaded handlers.
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= this.UserFunctionView_SetErrorCodeTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= this.UserFunctionView_SetDescriptionTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= this.UserFunctionView_SetControlTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= this.UserFunctionView_SetFunctionDiagramTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= this.UserFunctionView_SetAdjustmentTabItemState;

            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= this.ElView_SetErrorCodeTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= this.ElView_SetDescriptionTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= this.ElView_SetControlTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= this.ElView_SetPlacementTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= this.ElView_SetComponentTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= this.ElView_SetAdjustmentTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= this.ElView_SetLoggerTabItemState;

            EventManager.Event<GenericEventArgs<String>>("Product.Specification.TypeChanged").Activated -= this.SpecificationView_SetDescriptionTabItemState;

            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= this.ElView_SetOperationalDataTabItemState;

            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= this.UserFunctionView_UpdateSelection;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= this.ElView_UpdateSelection;
        }

        /// <summary>
        /// Subsribes for various external application events.
        /// </summary>
        protected override void SubscribeForExternalEvents()
        {
            // Subscribing a second time without unsubscribing in between would attach each handler
            // twice and run it twice per event. The two selection handlers are added last; see
            // UserFunctionView_UpdateSelection.
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += this.UserFunctionView_SetErrorCodeTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += this.UserFunctionView_SetDescriptionTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += this.UserFunctionView_SetControlTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += this.UserFunctionView_SetFunctionDiagramTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += this.UserFunctionView_SetAdjustmentTabItemState;

            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += this.ElView_SetErrorCodeTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += this.ElView_SetDescriptionTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += this.ElView_SetControlTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += this.ElView_SetPlacementTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += this.ElView_SetComponentTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += this.ElView_SetAdjustmentTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += this.ElView_SetLoggerTabItemState;

            EventManager.Event<GenericEventArgs<String>>("Product.Specification.TypeChanged").Activated += this.SpecificationView_SetDescriptionTabItemState;

            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += this.ElView_SetOperationalDataTabItemState;

            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += this.UserFunctionView_UpdateSelection;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += this.ElView_UpdateSelection;
        }

        #endregion JobType members

        /// <summary>
        /// Activate main menu.
        /// </summary>
        private void repair_Loaded(object sender, RoutedEventArgs e)
        {
            // Unloaded removes the job type handler, so it is added again here. Removing it first
            // keeps the constructor's subscription from being doubled on the first load.
            EventManager.Event<GenericEventArgs<String>>("Job.JobType").Activated -= new EventHandler<GenericEventArgs<String>>(JobTypeChanged);
            EventManager.Event<GenericEventArgs<String>>("Job.JobType").Activated += new EventHandler<GenericEventArgs<String>>(JobTypeChanged);

            // Enables the file menu entries while the repair view is loaded. repair_Unloaded
            // disables the same four keys, so the two key lists must match.
            MenuEvents.MenuItems["MainMenuFileEndJob"].IsEnabled = true;
            MenuEvents.MenuItems["MainMenuFilePrint"].IsEnabled = true;
            MenuEvents.MenuItems["MainMenuFileSave"].IsEnabled = true;
            MenuEvents.MenuItems["MainMenuFileOpen"].IsEnabled = true;
        }

        /// <summary>
        /// Deactivate main menu.
        /// </summary>
        private void repair_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removing a newly created delegate works because delegates compare equal by target
            // and method, so this detaches the one added in the constructor or in repair_Loaded.
            EventManager.Event<GenericEventArgs<String>>("Job.JobType").Activated -= new EventHandler<GenericEventArgs<String>>(JobTypeChanged);

            MenuEvents.MenuItems["MainMenuFileEndJob"].IsEnabled = false;
            MenuEvents.MenuItems["MainMenuFilePrint"].IsEnabled = false;
            MenuEvents.MenuItems["MainMenuFileSave"].IsEnabled = false;
            MenuEvents.MenuItems["MainMenuFileOpen"].IsEnabled = false;
        }

        /// <summary>
        /// Collapses the user function tab when the job type becomes "Repair-IM". Other values
        /// leave its visibility unchanged, and nothing in this class makes it visible again.
        /// </summary>
        private void JobTypeChanged(object sender, GenericEventArgs<String> e)
        {
            if (e.Value == "Repair-IM")
            {
                _userFunctionTabItem.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Mirrors the selected tab into the child control's Tag on every selection change;
        /// El_Tab_SelectionChanged does the same for the electrical tab control.
        /// </summary>
        private void UF_childTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UF_childTabControl.Tag = UF_childTabControl.SelectedItem;
        }
        private void El_Tab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            El_Tab.Tag = El_Tab.SelectedItem;
        }
    }
}
