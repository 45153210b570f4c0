using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Ixrano.Sdp.ApplicationFramework;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.Job;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;


namespace Ixrano.Sdp.Job.UI
{
    /// <summary>
    /// Interaction logic for CheckProduct.xaml
    /// </summary>
    public partial class CheckProduct : JobType
    {
        public CheckProduct()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it uses elOperationalDataTab, which is
            // created there.
            InitOperationalData();
        }

        // Finalizer not needed...
        // ...but this allows for easy break point setting anyway
        ~CheckProduct()
        {
            // Detaches the broker handlers when the object is finalized.
            UnsubscribeForExternalEvents();
        }

        /// <summary>Event handler: Enable/Disable user function view "ErrorCode" tab item.</summary
        private void UserFunctionView_SetErrorCodeTabItemState(object sender, GenericEventArgs<String> e)
        {
            // Validate arguments
            if (e == null) { throw new ArgumentNullException("e"); }

            // *NOTE* The ERROR CODE tab never changes state
        }

        /// <summary>Event handler: Enable/Disable user function view "Description" tab item.</summary
        private void UserFunctionView_SetDescriptionTabItemState(object sender, GenericEventArgs<String> e)
        {
            // Validate arguments
            if (e == null) { throw new ArgumentNullException("e"); }

            // *NOTE* We should really make sure the event is sent from a user function view...
            if (IsUserFunctionViewCall(sender) == false) { return; }

            String selection = e.Value;

            // Set up "controls" for user function tab
            ufDescriptionTab.IsEnabled = true;
            // All three panels are hidden first so that at most one is visible after the branches
            // below. An unknown selection then leaves the tab disabled and empty.
            ufProductDescription.Visibility = Visibility.Hidden;
            ufFunctionCategoryDescription.Visibility = Visibility.Hidden;
            ufUserFunctionDescription.Visibility = Visibility.Hidden;
            if (selection == "Product")
            {
                // HERE: Disable tab and show nothing
                ufDescriptionTab.IsEnabled = false;
            }
            else if (selection == "UserFunctionCategory")
            {
                // HERE: Show functioncategory and hide everything else
                ufFunctionCategoryDescription.Visibility = Visibility.Visible;
            }
            else if (selection == "UserFunction")
            {
                // HERE: Show userfunction and hide everything else
                ufUserFunctionDescription.Visibility = Visibility.Visible;
            }
            else
            {
                // HERE: Disable tab and show nothing
                ufDescriptionTab.IsEnabled = false;
            }
        }

        /// <summary>Event handler: Enable/Disable user function view "Control" tab item.</summary
        private void UserFunctionView_SetControlTabItemState(object sender, GenericEventArgs<String> e)
        {
            // Validate arguments
            if (e == null) { throw new ArgumentNullException("e"); }

            // *NOTE* We should really make sure the event is sent from a user function view...
            if (IsUserFunctionViewCall(sender) == false) { return; }

            String selection = e.Value;

            // Set control
            if (selection == "UserFunction" || selection == "UserFunctionCategory")
            {
                ufControlTab.IsEnabled = true;
            }
            else
            {
                ufControlTab.IsEnabled = false;
            }
        }

        /// <summary>Event handler: Enable/Disable user function view "Function Diagram" tab item.</summary
        private void UserFunctionView_SetFunctionDiagramTabItemState(object sender, GenericEventArgs<String> e)
        {
            // Validate arguments
            if (e == null) { throw new ArgumentNullException("e"); }

            // *NOTE* We should really make sure the event is sent from a user function view...
            if (IsUserFunctionViewCall(sender) == false) { return; }

            String selection = e.Value;

            // The diagram tab is enabled only for "UseCase". It is disabled for every other value,
            // including "UserFunction" and "UserFunctionCategory".
            if (selection == "UseCase")
            {
                ufUserFunctionDiagramTab.IsEnabled = true;
            }
            else
            {
                ufUserFunctionDiagramTab.IsEnabled = false;
            }
        }

        /// <summary>Event handler: Enable/Disable electrical view "ErrorCode" tab item.</summary
        private void ElView_SetErrorCodeTabItemState(object sender, GenericEventArgs<String> e)
        {
            // Validate arguments
            if (e == null) { throw new ArgumentNullException("e"); }

            // *NOTE* The ERROR CODE tab never changes state
        }

        /// <summary>Event handler: Enable/Disable electrical view "Description" tab item.</summary
        private void ElView_SetDescriptionTabItemState(object sender, GenericEventArgs<String> e)
        {
            // Validate arguments
            if (e == null) { throw new ArgumentNullException("e"); }

            // *NOTE* We should really make sure the event is sent from an electrical view...
            if (IsElViewCall(sender) == false) { return; }

            // Reset visibility for things in description tab
            elDescriptionTab.IsEnabled = true;
            // All four panels are hidden before the branch, so exactly one panel is shown for a
            // known selection, or none for an unknown one.
            productDescription.Visibility = Visibility.Hidden;
            ecuFamilyDescription.Visibility = Visibility.Hidden;
            ecuDescription.Visibility = Visibility.Hidden;
            serverDescription.Visibility = Visibility.Hidden;

            String selection = e.Value;
            if (selection == "Product")
            {
                // For "Product" the product panel is made visible, but the tab is still disabled,
                // so it cannot be opened from here.
                productDescription.Visibility = Visibility.Visible;
                elDescriptionTab.IsEnabled = false;
            }
            else if (selection == "EcuFamily")
            {
                ecuFamilyDescription.Visibility = Visibility.Visible;
            }
            else if (selection == "Ecu")
            {
                ecuDescription.Visibility = Visibility.Visible;
            }
            else if (selection == "Server")
            {
                serverDescription.Visibility = Visibility.Visible;
            }
            else
            {
                // HERE: Disable tab, view not supporting visibility
                elDescriptionTab.IsEnabled = false;
            }
        }

        /// <summary>Event handler: Enable/Disable electrical view "Control" tab item.</summary
        private void ElView_SetControlTabItemState(object sender, GenericEventArgs<String> e)
        {
            // Validate arguments
            if (e == null) { throw new ArgumentNullException("e"); }

            // *NOTE* We should really make sure the event is sent from an electrical view...
            if (IsElViewCall(sender) == false) { return; }

            // The tab is enabled first and then disabled in the else branch. This way a single
            // pass sets both its state and which panel is shown.
            elControlTab.IsEnabled = true;
            serverTest.Visibility = Visibility.Hidden;
            circuitShowIO.Visibility = Visibility.Hidden;

            String selection = e.Value;

            // Set control
            if (selection == "Server")
            {
                serverTest.Visibility = Visibility.Visible;
            }
            else if (selection == "Circuit")
            {
                circuitShowIO.Visibility = Visibility.Visible;
            }
            else
            {
                // HERE: We can't show anything sensible, so we disable the tab
                elControlTab.IsEnabled = false;
            }
        }

        /// <summary>Event handler: Enable/Disable electrical view "Placement" tab item.</summary
        private void ElView_SetPlacementTabItemState(object sender, GenericEventArgs<String> e)
        {
            // Validate arguments
            if (e == null) { throw new ArgumentNullException("e"); }

            // *NOTE* We should really make sure the event is sent from an electrical view...
            if (IsElViewCall(sender) == false) { return; }

            String selection = e.Value;

            // Set control
            if (selection == "Ecu")
            {
                // The Placement tab has no panels to switch. Only "Ecu" and "Circuit" enable it.
                elPlacementTab.IsEnabled = true;
            }
            else if (selection == "Circuit")
            {
                elPlacementTab.IsEnabled = true;
            }
            else
            {
                elPlacementTab.IsEnabled = false;
            }
        }

        /// <summary>Event handler: Enable/Disable electrical view "Component" tab item.</summary
        private void ElView_SetComponentTabItemState(object sender, GenericEventArgs<String> e)
        {
            // Validate arguments
            if (e == null) { throw new ArgumentNullException("e"); }

            // *NOTE* We should really make sure the event is sent from an electrical view...
            if (IsElViewCall(sender) == false) { return; }

            // Same pattern as the Control tab: "Ecu" shows the pin list, "Circuit" shows the
            // components, and any other value disables the tab.
            elComponentTab.IsEnabled = true;
            showPinList.Visibility = Visibility.Hidden;
            showComponents.Visibility = Visibility.Hidden;

            String selection = e.Value;

            // Set control
            if (selection == "Ecu")
            {
                showPinList.Visibility = Visibility.Visible;
            }
            else if (selection == "Circuit")
            {
                showComponents.Visibility = Visibility.Visible;
            }
            else
            {
                elComponentTab.IsEnabled = false;
            }
        }

        /// <summary>Event handler: Enable/Disable specification view "Description" tab item.</summary
        /// <param name="e"><c>"ChassiCard"<c>, <c>"Overview"<c>
        /// <c>"ElRelatedFpc"<c>, <c>"LocalRebuild"<c>
        /// <c>"Ecu"<c>, <c>"Sops"<c></param>
        private void SpecificationView_SetDescriptionTabItemState(object sender, GenericEventArgs<String> e)
        {
            // Validate arguments
            if (e == null) { throw new ArgumentNullException("e"); }

            // Reset visibility for things in description tab
            piVehicleIdentification.Visibility = Visibility.Hidden;
            // This handler has no sender check, so it reacts to every
            // "Product.Specification.TypeChanged" whatever raised it. An unknown value leaves all
            // six panels hidden.
            piSpecificationOverview.Visibility = Visibility.Hidden;
            piElRelatedFpc.Visibility = Visibility.Hidden;
            piSpecViewLocalRebuild.Visibility = Visibility.Hidden;
            piECUSpecificationDescription.Visibility = Visibility.Hidden;
            piSopsRevision.Visibility = Visibility.Hidden;

            String selection = e.Value;
            if (selection == "ChassiCard")
            {
                piVehicleIdentification.Visibility = Visibility.Visible;
            }
            else if (selection == "Overview")
            {
                piSpecificationOverview.Visibility = Visibility.Visible;
            }
            else if (selection == "ElRelatedFpc")
            {
                piElRelatedFpc.Visibility = Visibility.Visible;
            }
            else if (selection == "LocalRebuild")
            {
                piSpecViewLocalRebuild.Visibility = Visibility.Visible;
            }
            else if (selection == "Ecu")
            {
                piECUSpecificationDescription.Visibility = Visibility.Visible;
            }
            else if (selection == "Sops")
            {
                piSopsRevision.Visibility = Visibility.Visible;
            }
        }

        private void ElView_SetOperationalDataTabItemState(object sender, GenericEventArgs<String> e)
        {
            // Validate arguments
            if (e == null) { throw new ArgumentNullException("e"); }

            // *NOTE* We should really make sure the event is sent from an electrical view...
            if (IsElViewCall(sender) == false) { return; }

            String selection = e.Value;

            // Set control
            if (selection == "Server" && elOperationalDataTab.Visibility == Visibility.Visible)
            {
                // Only "Server" enables the tab, and only when InitOperationalData left it
                // visible because the ODMechEnabled setting is on.
                elOperationalDataTab.IsEnabled = true;
            }
            else
            {
                elOperationalDataTab.IsEnabled = false;
            }
        }

        /// <summary>Helper function</summary>
        private void UpdateSelection(TabControl tabCtrl)
        {
            // Select item (if index exists)
            int index = tabCtrl.SelectedIndex;
            // A negative index means nothing is selected, so there is nothing to move away from
            // and the method leaves the selection alone.
            if (index >= 0)
            {
                // Items that are not TabItem instances are skipped, both here and in the search
                // below.
                TabItem currentlySelectedItem = tabCtrl.SelectedItem as TabItem;
                if (currentlySelectedItem != null)
                {
                    if (currentlySelectedItem.IsEnabled == false)
                    {
                        // Search backwards from the tab just before the selected one, wrapping
                        // from the first tab to the last. The loop stops once it comes back to the
                        // selected index, so each other tab is checked at most once. Example with
                        // four tabs and index 1 disabled: it checks 0, wraps to 3, then checks 3
                        // and 2.
                        int start = index - 1;
                        bool found = false;
                        while (start != index && found == false)
                        {
                            // A position below zero is turned into the last index, and that tab is
                            // then checked on the next pass. Starting at index 0 therefore checks
                            // the last tab first.
                            if (start < 0)
                            {
                                // HERE: Check wrap-around
                                start = tabCtrl.Items.Count - 1;
                            }
                            else
                            {
                                TabItem tabItem = tabCtrl.Items.GetItemAt(start) as TabItem;
                                if (tabItem != null && tabItem.IsEnabled == true)
                                {
                                    found = true;
                                }
                                else
                                {
                                    start--; // Move on...
                                }
                            }
                        }

                        // If no other tab is enabled, the disabled tab stays selected, because
                        // there is no enabled tab to move to.
                        if (found == true)
                        {
                            tabCtrl.SelectedIndex = start;
                        }
                    }
                }
            }
        }

        private void UserFunctionView_UpdateSelection(object sender, GenericEventArgs<String> e)
        {
            UpdateSelection(UF_childTabControl);
        }

        private void ElView_UpdateSelection(object sender, GenericEventArgs<String> e)
        {
            UpdateSelection(El_Tab);
        }

        /// <summary>Helper function</summary>
        private void InitOperationalData()
        {
            ApplicationFramework.Properties sdp = null;

            // Read the application configuration
            sdp = PropertiesHandler.CurrentSdp3ApplicationConfig;
            // The setting must exist. A null result would make Equals throw. Only a
            // case-insensitive "True" turns the tab on.
            String odTabMode = sdp.Setting("ODMechEnabled");

            // Odtab setting
            if (odTabMode.Equals("True", StringComparison.OrdinalIgnoreCase))
            {
                elOperationalDataTab.IsEnabled = true;
                elOperationalDataTab.Visibility = Visibility.Visible;

            }
            else
            {
                elOperationalDataTab.IsEnabled = false;
                // Hidden, unlike Collapsed, still keeps the tab's layout space.
                elOperationalDataTab.Visibility = Visibility.Hidden; // Parts of module now...
            }
        }

        /// <summary>Helper function</summary>
        private bool IsUserFunctionViewCall(object sender)
        {
            // Matches on the simple type name only, so any type with this name, in any namespace,
            // counts. The sender must not be null, or GetType throws.
            Type type = sender.GetType();
            if (type.Name == "FunctionalNavigatorModelWrapper")
            {
                return true;
            }
            return false;
        }

        /// <summary>Helper function</summary>
        private bool IsElViewCall(object sender)
        {
            // Same rule as IsUserFunctionViewCall: a match on the simple type name only, and the
            // sender must not be null.
            Type type = sender.GetType();
            if (type.Name == "ElectricalNavigatorModelWrapper")
            {
                return true;
            }
            return false;
        }


        /// <summary>JobType method</summary>
        /// <see cref="JobType"/>
        protected override System.Windows.Controls.TabControl GetTabControl() { return _mainTabControl; }

        /// <summary>JobType method</summary>
        /// <see cref="JobType"/>
        protected override void SubscribeForExternalEvents()
        {
            // Existing event handlers (EH)
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += UserFunctionView_SetErrorCodeTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += UserFunctionView_SetDescriptionTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += UserFunctionView_SetControlTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += UserFunctionView_SetFunctionDiagramTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += ElView_SetErrorCodeTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += ElView_SetDescriptionTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += ElView_SetControlTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += ElView_SetPlacementTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += ElView_SetComponentTabItemState;
            // This is the only handler on "Product.Specification.TypeChanged". All the others
            // listen to "Product.TypeChanged".
            EventManager.Event<GenericEventArgs<String>>("Product.Specification.TypeChanged").Activated += new EventHandler<GenericEventArgs<String>>(SpecificationView_SetDescriptionTabItemState);
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += new EventHandler<GenericEventArgs<String>>(ElView_SetOperationalDataTabItemState);

            // Added by FR 285473
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += UserFunctionView_UpdateSelection;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated += ElView_UpdateSelection;
        }

        /// <summary>JobType method</summary>
        /// <see cref="JobType"/>
        protected override void UnsubscribeForExternalEvents()
        {
            // Existing event handlers (EH)
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= UserFunctionView_SetErrorCodeTabItemState;
            // Each "-=" must match a "+=" in SubscribeForExternalEvents for the same event name,
            // or the handler stays attached.
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= UserFunctionView_SetDescriptionTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= UserFunctionView_SetControlTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= UserFunctionView_SetFunctionDiagramTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= ElView_SetErrorCodeTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= ElView_SetDescriptionTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= ElView_SetControlTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= ElView_SetPlacementTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= ElView_SetComponentTabItemState;
            // Unsubscribes from "Product.Specification.TypeChanged", the same event name used when
            // subscribing.
            EventManager.Event<GenericEventArgs<String>>("Product.Specification.TypeChanged").Activated -= SpecificationView_SetDescriptionTabItemState;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= ElView_SetOperationalDataTabItemState;

            // Added by FR 285473
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= UserFunctionView_UpdateSelection;
            EventManager.Event<GenericEventArgs<String>>("Product.TypeChanged").Activated -= ElView_UpdateSelection;
        }

        private void check_Loaded(object sender, RoutedEventArgs e)
        {
            // These file menu commands stay enabled only while this screen is loaded.
            // check_Unloaded turns the same four off again. The keys must exist in MenuItems, or
            // the indexer lookup will fail.
            MenuEvents.MenuItems["MainMenuFileEndJob"].IsEnabled = true;
            MenuEvents.MenuItems["MainMenuFilePrint"].IsEnabled = true;
            MenuEvents.MenuItems["MainMenuFileSave"].IsEnabled = true;
            MenuEvents.MenuItems["MainMenuFileOpen"].IsEnabled = true;
        }

        private void check_Unloaded(object sender, RoutedEventArgs e)
        {
            // This mirrors check_Loaded. Keep the two lists of keys identical.
            MenuEvents.MenuItems["MainMenuFileEndJob"].IsEnabled = false;
            MenuEvents.MenuItems["MainMenuFilePrint"].IsEnabled = false;
            MenuEvents.MenuItems["MainMenuFileSave"].IsEnabled = false;
            MenuEvents.MenuItems["MainMenuFileOpen"].IsEnabled = false;
        }

        private void UF_childTabControl_SelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            // Keeps the currently selected tab in Tag so that other code can read it without
            // querying the TabControl.
            UF_childTabControl.Tag = UF_childTabControl.SelectedItem;
        }

        private void El_Tab_SelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            // Same as the user-function tab control: the selected tab is stored in Tag.
            El_Tab.Tag = El_Tab.SelectedItem;
        }

        private void UF_childTabControl_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
