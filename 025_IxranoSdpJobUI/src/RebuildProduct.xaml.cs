/*
 * Adjusts the tabs and panels of a WPF product-rebuild view to follow string type names that
 * arrive through two named broker events, and enables four File menu entries while the view is
 * loaded. "Product.TypeChanged" feeds five handlers that enable or disable the description,
 * adjustment, property and local-rebuild tabs, show one matching panel, then move the El_Tab
 * selection off any tab that just became disabled. "Product.Specification.TypeChanged" shows the
 * one specification panel whose name matches the value. The subscribe and unsubscribe overrides
 * attach and detach the same six handlers, and the finalizer detaches them as well.
 */
using System;
using Ixrano.Sdp.EventBroker;

namespace Ixrano.Sdp.Job.UI
{
  public partial class RebuildProduct
  {
    /// <summary>
    /// RebuildProduct constructor. 
    /// </summary>
    public RebuildProduct()
    {
      InitializeComponent();
    }


    /// <summary>
    /// RebuildProduct destructor
    /// </summary>
    ~RebuildProduct()
    {
      UnsubscribeForExternalEvents();
    }

    private void ElView_SetErrorCodeTabItemState(object sender, GenericEventArgs<string> e)
    {
      if (e == null)
      {
        throw new ArgumentNullException("e");
      }
    }

    private void ElView_SetDescriptionTabItemState(object sender, GenericEventArgs<string> e)
    {
      if (e == null)
      {
        throw new ArgumentNullException("e");
      }
      // All four panels are collapsed and the tab is enabled first, so each call starts from the
      // same state and at most one panel ends up visible. For example, "Ecu" leaves the tab
      // enabled with only ecuDescription shown, while an unknown value leaves every panel
      // collapsed and the tab disabled.
      elDescriptionTab.IsEnabled = true;
      productDescription.Visibility = System.Windows.Visibility.Collapsed;
      ecuFamilyDescription.Visibility = System.Windows.Visibility.Collapsed;
      ecuDescription.Visibility = System.Windows.Visibility.Collapsed;
      serverDescription.Visibility = System.Windows.Visibility.Collapsed;
      switch (e.Value)
      {
        // "Product" is the one case that shows a panel while still disabling the description tab.
        case "Product":
          productDescription.Visibility = System.Windows.Visibility.Visible;
          elDescriptionTab.IsEnabled = false;
          break;
        case "EcuFamily":
          ecuFamilyDescription.Visibility = System.Windows.Visibility.Visible;
          break;
        case "Ecu":
          ecuDescription.Visibility = System.Windows.Visibility.Visible;
          break;
        case "Server":
          serverDescription.Visibility = System.Windows.Visibility.Visible;
          break;
        default:
          elDescriptionTab.IsEnabled = false;
          break;
      }
    }

    private void ElView_SetAdjustmentTabItemState(object sender, GenericEventArgs<string> e)
    {
      if (e == null)
      {
        throw new ArgumentNullException("e");
      }
      // Only "Server" enables the adjustment tab. The property tab stays enabled for "Product" and
      // "Server", and "EcuFamily" disables both tabs and collapses both panels.
      elAdjustmentTab.IsEnabled = false;
      elPropertyTab.IsEnabled = true;
      programRebuildExternal.Visibility = System.Windows.Visibility.Collapsed;
      ecuProperties.Visibility = System.Windows.Visibility.Collapsed;
      switch (e.Value)
      {
        case "Product":
          programRebuildExternal.Visibility = System.Windows.Visibility.Visible;
          break;
        case "Server":
          elAdjustmentTab.IsEnabled = true;
          ecuProperties.Visibility = System.Windows.Visibility.Visible;
          break;
        default:
          elPropertyTab.IsEnabled = false;
          break;
      }
    }
    private void ElView_SetLocalRebuildTabItemState(object sender, GenericEventArgs<string> e)
    {
      if (e == null)
      {
        throw new ArgumentNullException("e");
      }

      // The local-rebuild tab is enabled for "Product" only and disabled for any other value.
      switch (e.Value)
      {
        case "Product":
          elLocalRebuildTab.IsEnabled = true;
          break;
        default:
          elLocalRebuildTab.IsEnabled = false;
          break;
      }

    }

    private void SpecificationView_SetDescriptionTabItemState(object sender, GenericEventArgs<string> e)
    {
      if (e == null)
      {
        throw new ArgumentNullException("e");
      }
      // Every value falls to the default branch. Each panel is visible exactly when the value
      // equals its own name, so an unmatched or null value collapses all six.
      switch (e.Value)
      {
        default:
          piVehicleIdentification.Visibility = e.Value == "ChassiCard" ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
          piSpecificationOverview.Visibility = e.Value == "Overview" ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
          piElRelatedFpc.Visibility = e.Value == "ElRelatedFpc" ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
          piSpecViewLocalRebuild.Visibility = e.Value == "LocalRebuild" ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
          piECUSpecificationDescription.Visibility = e.Value == "Ecu" ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
          piSopsRevision.Visibility = e.Value == "Sops" ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
          break;
      }
    }

    /// <summary>
    /// If the selected tab is disabled, select the nearest enabled tab before it, wrapping around to the end.
    /// </summary>
    /// <param name="tabCtrl">The tab control to update.</param>
    private void UpdateSelection(System.Windows.Controls.TabControl tabCtrl)
    {
      // A negative index means nothing is selected, so there is no tab to move away from.
      int selectedIndex = tabCtrl.SelectedIndex;
      if (selectedIndex < 0)
      {
        return;
      }
      System.Windows.Controls.TabItem selectedTab = tabCtrl.SelectedItem as System.Windows.Controls.TabItem;
      if (selectedTab.IsEnabled)
      {
        return;
      }
      // The search walks backwards from the tab just before the selection. Below index 0 it wraps
      // to the last item, and it stops when it reaches the selected index again, which happens
      // only if no other tab is enabled. For example, with four tabs, tab 0 selected and disabled,
      // and tab 3 enabled, the candidate goes to -1, wraps to 3, and tab 3 is selected.
      int candidate = selectedIndex - 1;
      bool found = false;
      while (candidate != selectedIndex && !found)
      {
        if (candidate < 0)
        {
          candidate = tabCtrl.Items.Count - 1;
          // The continue re-checks the loop condition with the wrapped index, so a single-item
          // control stops here without a second lookup.
          continue;
        }
        System.Windows.Controls.TabItem candidateTab = tabCtrl.Items.GetItemAt(candidate) as System.Windows.Controls.TabItem;
        if (candidateTab.IsEnabled)
        {
          found = true;
        }
        else
        {
          candidate--;
        }
      }
      // If no enabled tab was found, the disabled tab stays selected.
      if (found)
      {
        tabCtrl.SelectedIndex = candidate;
      }
    }

    /// <summary>
    /// update the tab selection when the selected tab has become disabled.
    /// </summary>
    /// <param name="sender">sender object</param>
    /// <param name="e">specification event arguments</param>
    private void ElView_UpdateSelection(object sender, GenericEventArgs<string> e)
    {
      // Only El_Tab is corrected here, not the main tab control returned by GetTabControl.
      UpdateSelection(El_Tab);
    }

    /// <summary>
    /// Return the tab control.
    /// </summary>
    /// <returns>The tab control.</returns>
    protected override System.Windows.Controls.TabControl GetTabControl()
    {
      return rebuild_maintab;
    }

    /// <summary>
    /// Method to subscribe for external events
    /// </summary>
    protected override void SubscribeForExternalEvents()
    {
      EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").Activated += ElView_SetErrorCodeTabItemState;
      EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").Activated += ElView_SetDescriptionTabItemState;
      EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").Activated += ElView_SetAdjustmentTabItemState;
      EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").Activated += ElView_SetLocalRebuildTabItemState;
      // This handler is added after the four tab-state handlers. If the broker calls handlers in
      // the order they were added, the enabled flags are already updated when the selection is
      // checked.
      EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").Activated += ElView_UpdateSelection;
      EventManager.Event<GenericEventArgs<string>>("Product.Specification.TypeChanged").Activated += SpecificationView_SetDescriptionTabItemState;
    }

    /// <summary>
    /// Method to unsubscribe for external events 
    /// </summary>
    protected override void UnsubscribeForExternalEvents()
    {
      // This list must match the subscription list handler for handler. A handler added there but
      // missing here would stay attached after unsubscribing.
      EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").Activated -= ElView_SetErrorCodeTabItemState;
      EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").Activated -= ElView_SetDescriptionTabItemState;
      EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").Activated -= ElView_SetAdjustmentTabItemState;
      EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").Activated -= ElView_SetLocalRebuildTabItemState;
      EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").Activated -= ElView_UpdateSelection;
      EventManager.Event<GenericEventArgs<string>>("Product.Specification.TypeChanged").Activated -= SpecificationView_SetDescriptionTabItemState;
    }

    /// <summary>
    /// Allow Print|End Job|Save|Open menu options in the menu
    /// </summary>
    /// <param name="sender">Control</param>
    /// <param name="e">Event argument.</param>
    private void rebuild_Loaded(object sender, System.Windows.RoutedEventArgs e)
    {
      // The keys index a shared menu collection. These four entries are enabled here and disabled
      // again by rebuild_Unloaded, so they are available only while this view is loaded.
      MenuEvents.MenuItems["MainMenuFileEndJob"].IsEnabled = true;
      MenuEvents.MenuItems["MainMenuFilePrint"].IsEnabled = true;
      MenuEvents.MenuItems["MainMenuFileSave"].IsEnabled = true;
      MenuEvents.MenuItems["MainMenuFileOpen"].IsEnabled = true;
    }

    /// <summary>
    /// Disallow Print|End Job|Save|Open menu options in the menu
    /// </summary>
    /// <param name="sender">Control</param>
    /// <param name="e">Event arguments </param>
    private void rebuild_Unloaded(object sender, System.Windows.RoutedEventArgs e)
    {
      MenuEvents.MenuItems["MainMenuFileEndJob"].IsEnabled = false;
      MenuEvents.MenuItems["MainMenuFilePrint"].IsEnabled = false;
      MenuEvents.MenuItems["MainMenuFileSave"].IsEnabled = false;
      MenuEvents.MenuItems["MainMenuFileOpen"].IsEnabled = false;
    }
  }
}
