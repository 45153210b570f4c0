/*
 * Drives a product job view whose tabs are enabled, disabled and filled in according to the kind
 * of item selected in a navigator, which arrives as a string in broker events.
 * SubscribeForExternalEvents attaches handlers to "Product.TypeChanged" and
 * "Product.Specification.TypeChanged", and UnsubscribeForExternalEvents removes exactly the same
 * set. The user function and electrical handlers all listen on the one "Product.TypeChanged" event
 * and tell their callers apart by the sender's type name. Each handler sets one tab's IsEnabled
 * and which of its panels is visible. The selection handlers then move a child tab control off any
 * tab that was just disabled. Loading and unloading the view attach and detach a job type listener
 * and switch file menu items on and off.
 */
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;

using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.Job;
using Ixrano.Sdp.Job.UI;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;

namespace Ixrano.Sdp.Job.UI
{
    /// <summary>
    /// Interaction logic for BodyBuildProduct.xaml
    /// </summary>
    public partial class BodyBuildProduct : JobType
    {
        /// <summary>
        /// InitializeComponent loads the XAML and assigns the named tabs and panels that every
        /// handler below reads and writes, so no handler can run before construction completes.
        /// </summary>
        public BodyBuildProduct()
        {
            InitializeComponent();
        }

        #region Private Methods

        /// <summary>
        /// Rejects a null argument with ArgumentNullException; neither the sender nor the selected
        /// value is read after that check.
        /// </summary>
        private void UserFunctionView_SetErrorCodeTabItemState(object sender, GenericEventArgs<string> e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }
        }

        /// <summary>
        /// Shows the description panel that matches the selected user function item and enables the
        /// tab only when there is something to describe.
        /// </summary>
        private void UserFunctionView_SetDescriptionTabItemState(object sender, GenericEventArgs<string> e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            // Every user function and electrical handler receives the same "Product.TypeChanged"
            // events, so this sender check keeps events from other sources from changing these
            // tabs.
            if (!IsUserFunctionViewCall(sender))
            {
                return;
            }

            string vehicleListItemSelected = e.Value;

            // The tab is enabled first and every panel collapsed, so each branch below needs to
            // make only one panel visible and at most one panel is ever visible.
            ufDescriptionTab.IsEnabled = true;
            ufProductDescription.Visibility = Visibility.Collapsed;
            ufFunctionCategoryDescription.Visibility = Visibility.Collapsed;
            ufUserFunctionDescription.Visibility = Visibility.Collapsed;

            // For "Product" the product panel is made visible but the tab is disabled, so the
            // panel is present while the tab cannot be chosen.
            if (vehicleListItemSelected == "Product")
            {
                ufProductDescription.Visibility = Visibility.Visible;
                ufDescriptionTab.IsEnabled = false;
            }
            else if (vehicleListItemSelected == "UserFunctionCategory")
            {
                ufFunctionCategoryDescription.Visibility = Visibility.Visible;
            }
            else if (vehicleListItemSelected == "UserFunction")
            {
                ufUserFunctionDescription.Visibility = Visibility.Visible;
            }
            else
            {
                // Any other value, including null, leaves every panel collapsed and disables the
                // tab; for example "UseCase" gives an empty, disabled description tab.
                ufDescriptionTab.IsEnabled = false;
            }
        }

        /// <summary>
        /// The control tab is enabled for the two user function item kinds tested below and
        /// disabled for every other value, including null.
        /// </summary>
        private void UserFunctionView_SetControlTabItemState(object sender, GenericEventArgs<string> e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            if (!IsUserFunctionViewCall(sender))
            {
                return;
            }

            string vehicleListItemSelected = e.Value;

            if (vehicleListItemSelected == "UserFunction" ||
                vehicleListItemSelected == "UserFunctionCategory")
            {
                ufControlTab.IsEnabled = true;
            }
            else
            {
                ufControlTab.IsEnabled = false;
            }
        }

        /// <summary>
        /// Only "UseCase" enables the function diagram tab; every other value disables it,
        /// including values that enable the control and adjustment tabs.
        /// </summary>
        private void UserFunctionView_SetFunctionDiagramTabItemState(object sender, GenericEventArgs<string> e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            if (!IsUserFunctionViewCall(sender))
            {
                return;
            }

            string vehicleListItemSelected = e.Value;

            if (vehicleListItemSelected == "UseCase")
            {
                ufUserFunctionDiagramTab.IsEnabled = true;
            }
            else
            {
                ufUserFunctionDiagramTab.IsEnabled = false;
            }
        }

        /// <summary>
        /// The adjustment tab follows the same rule as the control tab: enabled for "UserFunction"
        /// or "UserFunctionCategory" and disabled otherwise.
        /// </summary>
        private void UserFunctionView_SetAdjustmentTabItemState(object sender, GenericEventArgs<string> e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            if (!IsUserFunctionViewCall(sender))
            {
                return;
            }

            string vehicleListItemSelected = e.Value;

            if (vehicleListItemSelected == "UserFunction" ||
                vehicleListItemSelected == "UserFunctionCategory")
            {
                ufUserAdjustmentDiagramTab.IsEnabled = true;
            }
            else
            {
                ufUserAdjustmentDiagramTab.IsEnabled = false;
            }
        }

        /// <summary>
        /// Rejects a null argument with ArgumentNullException; neither the sender nor the selected
        /// value is read after that check.
        /// </summary>
        private void ElView_SetErrorCodeTabItemState(object sender, GenericEventArgs<string> e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }
        }

        /// <summary>
        /// Electrical counterpart of the user function description handler, with four panels
        /// instead of three and the same enable-then-collapse pattern.
        /// </summary>
        private void ElView_SetDescriptionTabItemState(object sender, GenericEventArgs<string> e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            if (!IsElViewCall(sender))
            {
                return;
            }

            // Enabling the tab and collapsing all four panels before the comparisons guarantees
            // that a previously shown panel cannot remain visible for a new selection.
            elDescriptionTab.IsEnabled = true;
            productDescription.Visibility = Visibility.Collapsed;
            ecuFamilyDescription.Visibility = Visibility.Collapsed;
            ecuDescription.Visibility = Visibility.Collapsed;
            serverDescription.Visibility = Visibility.Collapsed;

            string vehicleListItemSelected = e.Value;

            // "Product" shows its panel but disables the tab, matching the user function
            // description handler.
            if (vehicleListItemSelected == "Product")
            {
                productDescription.Visibility = Visibility.Visible;
                elDescriptionTab.IsEnabled = false;
            }
            else if (vehicleListItemSelected == "EcuFamily")
            {
                ecuFamilyDescription.Visibility = Visibility.Visible;
            }
            else if (vehicleListItemSelected == "Ecu")
            {
                ecuDescription.Visibility = Visibility.Visible;
            }
            else if (vehicleListItemSelected == "Server")
            {
                serverDescription.Visibility = Visibility.Visible;
            }
            else
            {
                // An unrecognised value such as "Circuit" leaves all four panels collapsed and
                // disables the description tab.
                elDescriptionTab.IsEnabled = false;
            }
        }

        /// <summary>
        /// The control tab holds two alternative panels: "Server" shows the server test panel,
        /// "Circuit" shows the IO panel, and anything else collapses both and disables the tab.
        /// </summary>
        private void ElView_SetControlTabItemState(object sender, GenericEventArgs<string> e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            if (!IsElViewCall(sender))
            {
                return;
            }

            // Collapsing both panels up front keeps the earlier choice from persisting when the
            // selection moves, for example from "Server" to "Circuit".
            elControlTab.IsEnabled = true;
            serverTest.Visibility = Visibility.Collapsed;
            circuitShowIO.Visibility = Visibility.Collapsed;

            string vehicleListItemSelected = e.Value;

            if (vehicleListItemSelected == "Server")
            {
                serverTest.Visibility = Visibility.Visible;
            }
            else if (vehicleListItemSelected == "Circuit")
            {
                circuitShowIO.Visibility = Visibility.Visible;
            }
            else
            {
                elControlTab.IsEnabled = false;
            }
        }

        /// <summary>
        /// Placement is enabled for "Ecu" and "Circuit" only; the two branches set the same state.
        /// </summary>
        private void ElView_SetPlacementTabItemState(object sender, GenericEventArgs<string> e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            if (!IsElViewCall(sender))
            {
                return;
            }

            string vehicleListItemSelected = e.Value;

            if (vehicleListItemSelected == "Ecu")
            {
                elPlacementTab.IsEnabled = true;
            }
            else if (vehicleListItemSelected == "Circuit")
            {
                elPlacementTab.IsEnabled = true;
            }
            else
            {
                elPlacementTab.IsEnabled = false;
            }
        }

        /// <summary>
        /// Same pattern as the control tab: "Ecu" shows the pin list, "Circuit" shows the
        /// components, and any other value collapses both and disables the component tab.
        /// </summary>
        private void ElView_SetComponentTabItemState(object sender, GenericEventArgs<string> e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            if (!IsElViewCall(sender))
            {
                return;
            }

            elComponentTab.IsEnabled = true;
            showPinList.Visibility = Visibility.Collapsed;
            showComponents.Visibility = Visibility.Collapsed;

            string vehicleListItemSelected = e.Value;

            if (vehicleListItemSelected == "Ecu")
            {
                showPinList.Visibility = Visibility.Visible;
            }
            else if (vehicleListItemSelected == "Circuit")
            {
                showComponents.Visibility = Visibility.Visible;
            }
            else
            {
                elComponentTab.IsEnabled = false;
            }
        }

        /// <summary>
        /// The adjustment and property tabs are switched together, both enabled only for "Server"
        /// and both disabled for every other value.
        /// </summary>
        private void ElView_SetAdjustmentTabItemState(object sender, GenericEventArgs<string> e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            if (!IsElViewCall(sender))
            {
                return;
            }

            string vehicleListItemSelected = e.Value;

            if (vehicleListItemSelected == "Server")
            {
                elAdjustmentTab.IsEnabled = true;
                elPropertyTab.IsEnabled = true;
            }
            else
            {
                elAdjustmentTab.IsEnabled = false;
                elPropertyTab.IsEnabled = false;
            }
        }

        /// <summary>
        /// Unlike the other handlers, this one does not check the sender or change any tab's
        /// IsEnabled, because it listens on its own "Product.Specification.TypeChanged" event.
        /// </summary>
        private void SpecificationView_SetDescriptionTabItemState(object sender, GenericEventArgs<string> e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            string vehicleListItemSelected = e.Value;

            // All six panels are collapsed first, so at most one is visible afterwards; an
            // unmatched value, or null, leaves none visible.
            piVehicleIdentification.Visibility = Visibility.Collapsed;
            piSpecificationOverview.Visibility = Visibility.Collapsed;
            piElRelatedFpc.Visibility = Visibility.Collapsed;
            piSpecViewLocalRebuild.Visibility = Visibility.Collapsed;
            piECUSpecificationDescription.Visibility = Visibility.Collapsed;
            piSopsRevision.Visibility = Visibility.Collapsed;

            if (vehicleListItemSelected == "ChassiCard")
            {
                piVehicleIdentification.Visibility = Visibility.Visible;
            }
            else if (vehicleListItemSelected == "Overview")
            {
                piSpecificationOverview.Visibility = Visibility.Visible;
            }
            else if (vehicleListItemSelected == "ElRelatedFpc")
            {
                piElRelatedFpc.Visibility = Visibility.Visible;
            }
            else if (vehicleListItemSelected == "LocalRebuild")
            {
                piSpecViewLocalRebuild.Visibility = Visibility.Visible;
            }
            else if (vehicleListItemSelected == "Ecu")
            {
                piECUSpecificationDescription.Visibility = Visibility.Visible;
            }
            else if (vehicleListItemSelected == "Sops")
            {
                piSopsRevision.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// If the selected tab has become disabled, searches backwards from the previous tab,
        /// wrapping from the first tab to the last, and selects the first enabled TabItem it finds.
        /// </summary>
        private void UpdateSelection(System.Windows.Controls.TabControl tabCtrl)
        {
            int index = tabCtrl.SelectedIndex;

            // A negative SelectedIndex means nothing is selected, so there is nothing to move.
            if (index >= 0)
            {
                TabItem tabItem = tabCtrl.SelectedItem as TabItem;

                // Items that are not TabItem objects are ignored both here and in the search, and
                // an enabled selection is left unchanged.
                if (null != tabItem && !tabItem.IsEnabled)
                {
                    // Find another TabItem that is enabled
                    int i = index - 1;
                    bool found = false;

                    // The loop stops when i comes back to the starting index, so each other item
                    // is checked at most once. For example, with four tabs, index 1 selected and
                    // tabs 0 and 1 disabled, the loop checks 0, then wraps i to 3, finds tab 3
                    // enabled and selects it.
                    while (i != index && !found)
                    {
                        // On reaching -1 the index wraps to the last item; if that item is the
                        // disabled selection itself, the loop ends without a match.
                        if (i < 0)
                        {
                            i = tabCtrl.Items.Count - 1;
                        }
                        else
                        {
                            TabItem ti = tabCtrl.Items.GetItemAt(i) as TabItem;

                            if ((null != ti) && (true == ti.IsEnabled))
                            {
                                found = true;
                            }
                            else
                            {
                                i--;
                            }
                        }
                    }

                    // When every other tab is disabled, the disabled tab stays selected.
                    if (found)
                    {
                        tabCtrl.SelectedIndex = i;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on every "Product.TypeChanged" event whatever the sender, which does no harm
        /// because UpdateSelection changes nothing while the selected tab is still enabled.
        /// </summary>
        private void UserFunctionView_UpdateSelection(object sender, GenericEventArgs<string> e)
        {
            UpdateSelection(UF_childTabControl);
        }

        /// <summary>
        /// Applies the same fallback to the electrical tab control.
        /// </summary>
        private void ElView_UpdateSelection(object sender, GenericEventArgs<string> e)
        {
            UpdateSelection(El_Tab);
        }

        /// <summary>
        /// Compares only the short type name, without its namespace, so any sender type with this
        /// name passes; a null sender makes GetType throw NullReferenceException.
        /// </summary>
        private bool IsUserFunctionViewCall(object sender)
        {
            Type senderType = sender.GetType();

            if (senderType.Name == "FunctionalNavigatorModelWrapper")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Electrical counterpart of IsUserFunctionViewCall, matching on the short type name only.
        /// </summary>
        private bool IsElViewCall(object sender)
        {
            Type senderType = sender.GetType();

            if (senderType.Name == "ElectricalNavigatorModelWrapper")
            {
                return true;
            }

            return false;
        }

        #endregion


        #region Protected Methods

        /// <summary>
        /// Get the tab control for this job
        /// </summary>
        /// <returns>Complete product view tab control</returns>
        protected override System.Windows.Controls.TabControl GetTabControl()
        {
            // The JobType base class receives the main tab control through this override.
            return _mainTabControl;
        }

        /// <summary>
        /// Subscribe for external events
        /// </summary>
        protected override void SubscribeForExternalEvents()
        {
            // Subscribing for event from UserFunctionView        
            EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").
                Activated += new EventHandler<GenericEventArgs<string>>(UserFunctionView_SetErrorCodeTabItemState);
            // Each handler is attached on its own, so a handler added twice would run twice per
            // event; the unsubscribe method must mirror this list one for one.
            EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").
                Activated += new EventHandler<GenericEventArgs<string>>(UserFunctionView_SetDescriptionTabItemState);
            EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").
                Activated += new EventHandler<GenericEventArgs<string>>(UserFunctionView_SetControlTabItemState);
            EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").
                Activated += new EventHandler<GenericEventArgs<string>>(UserFunctionView_SetFunctionDiagramTabItemState);
            EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").
                Activated += new EventHandler<GenericEventArgs<string>>(UserFunctionView_SetAdjustmentTabItemState);

            // Subscribing for event from ElView        
            EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").
                Activated += new EventHandler<GenericEventArgs<string>>(ElView_SetErrorCodeTabItemState);
            EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").
                Activated += new EventHandler<GenericEventArgs<string>>(ElView_SetDescriptionTabItemState);
            EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").
                Activated += new EventHandler<GenericEventArgs<string>>(ElView_SetControlTabItemState);
            EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").
                Activated += new EventHandler<GenericEventArgs<string>>(ElView_SetPlacementTabItemState);
            EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").
                Activated += new EventHandler<GenericEventArgs<string>>(ElView_SetComponentTabItemState);
            EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").
                Activated += new EventHandler<GenericEventArgs<string>>(ElView_SetAdjustmentTabItemState);

            // Subscribing for event from SpecificationView        
            EventManager.Event<GenericEventArgs<string>>("Product.Specification.TypeChanged").
                Activated += new EventHandler<GenericEventArgs<string>>(SpecificationView_SetDescriptionTabItemState);

            // To update the tabItem selection after state changing        
            EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").
                Activated += new EventHandler<GenericEventArgs<string>>(UserFunctionView_UpdateSelection);
            // The selection updates are attached after the handlers that change IsEnabled on the
            // same event. If handlers run in the order they were attached, the fallback sees the
            // new tab states.
            EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").
                Activated += new EventHandler<GenericEventArgs<string>>(ElView_UpdateSelection);
        }

        /// <summary>
        /// Removes subscriptions of external events previously subscribed for using SubscribeForExternalEvents
        /// </summary>
        protected override void UnsubscribeForExternalEvents()
        {
            // Unsubscribing for event from UserFunctionView 
            EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").
               Activated -= new EventHandler<GenericEventArgs<string>>(UserFunctionView_SetErrorCodeTabItemState);
            // Removing a freshly created delegate works because C# delegate equality compares the
            // target instance and the method, so this matches the delegate added at subscription
            // time.
            EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").
               Activated -= new EventHandler<GenericEventArgs<string>>(UserFunctionView_SetDescriptionTabItemState);
            EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").
               Activated -= new EventHandler<GenericEventArgs<string>>(UserFunctionView_SetControlTabItemState);
            EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").
               Activated -= new EventHandler<GenericEventArgs<string>>(UserFunctionView_SetFunctionDiagramTabItemState);
            EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").
               Activated -= new EventHandler<GenericEventArgs<string>>(UserFunctionView_SetAdjustmentTabItemState);

            // Unsubscribing for event from ElView        
            EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").
               Activated -= new EventHandler<GenericEventArgs<string>>(ElView_SetErrorCodeTabItemState);
            EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").
               Activated -= new EventHandler<GenericEventArgs<string>>(ElView_SetDescriptionTabItemState);
            EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").
               Activated -= new EventHandler<GenericEventArgs<string>>(ElView_SetControlTabItemState);
            EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").
               Activated -= new EventHandler<GenericEventArgs<string>>(ElView_SetPlacementTabItemState);
            EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").
               Activated -= new EventHandler<GenericEventArgs<string>>(ElView_SetComponentTabItemState);
            EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").
               Activated -= new EventHandler<GenericEventArgs<string>>(ElView_SetAdjustmentTabItemState);

            // Unsubscribing for event from SpecificationView        
            EventManager.Event<GenericEventArgs<string>>("Product.Specification.TypeChanged").
               Activated -= new EventHandler<GenericEventArgs<string>>(SpecificationView_SetDescriptionTabItemState);

            // unsubscribe To update the tabItem selection after state changing        
            EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").
               Activated -= new EventHandler<GenericEventArgs<string>>(UserFunctionView_UpdateSelection);
            EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").
               Activated -= new EventHandler<GenericEventArgs<string>>(ElView_UpdateSelection);
        }

        #endregion
  
        /// <summary>
        /// Enables four file menu entries for as long as this view is loaded and starts listening
        /// for job type changes.
        /// </summary>
        private void repair_Loaded(object sender, RoutedEventArgs e)
        {
            // This handler is attached per load and removed in repair_Unloaded, so a load without
            // a matching unload would attach it a second time.
            EventManager.Event<GenericEventArgs<string>>("Job.JobType").Activated += new EventHandler<GenericEventArgs<string>>(JobTypeChanged);
            MenuEvents.MenuItems["MainMenuFileEndJob"].IsEnabled = true;
            MenuEvents.MenuItems["MainMenuFilePrint"].IsEnabled = true;
            MenuEvents.MenuItems["MainMenuFileSave"].IsEnabled = true;
            MenuEvents.MenuItems["MainMenuFileOpen"].IsEnabled = true;
        
        }

        /// <summary>
        /// Reverses repair_Loaded: detaches the job type listener and disables the same four menu
        /// entries.
        /// </summary>
        private void repair_Unloaded(object sender, RoutedEventArgs e)
        {
            EventManager.Event<GenericEventArgs<string>>("Job.JobType").Activated -= new EventHandler<GenericEventArgs<string>>(JobTypeChanged);
            MenuEvents.MenuItems["MainMenuFileEndJob"].IsEnabled = false;
            MenuEvents.MenuItems["MainMenuFilePrint"].IsEnabled = false;
            MenuEvents.MenuItems["MainMenuFileSave"].IsEnabled = false;
            MenuEvents.MenuItems["MainMenuFileOpen"].IsEnabled = false;
        }

        /// <summary>
        /// Hides the user function tab for the "Repair-IM" job type; every other value leaves its
        /// visibility as it is.
        /// </summary>
        private void JobTypeChanged(object sender, GenericEventArgs<string> e)
        {
            if(e.Value == "Repair-IM")
            {
                // Hidden keeps the tab's layout space, unlike Collapsed, and no path in this class
                // makes the tab visible again afterwards.
                _userFunctionTabItem.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Keeps the current selection in the tab control's Tag, which replaces any object stored
        /// there before.
        /// </summary>
        private void UF_childTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Store last selected tabItem.
            UF_childTabControl.Tag = UF_childTabControl.SelectedItem;
        }

        /// <summary>
        /// Stores the electrical tab control's current selection in its Tag, in the same way as the
        /// user function handler above.
        /// </summary>
        private void El_Tab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Store last selected tabItem.
            El_Tab.Tag = El_Tab.SelectedItem;
        }
    }
}
