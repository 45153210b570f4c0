/*
 * Base user control for a job screen that exports the views shown in the selected tab when a save
 * or print comes from the File menu or the event broker. Initialize hooks the menu and broker
 * events, and ViewClosing removes the same handlers and then closes every held view and wrapper.
 * In between, navigation events record the path, the vehicle id and the save file name that a
 * later batch uses. A save or print walks the selected tab's element tree for named user controls
 * and drops the excluded ones. If more than one remains, the user picks, and the picks go to the
 * wrapper inside one batch. Subclasses supply the tab control and any extra subscriptions through
 * the virtual methods.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.Job.User;
using Ixrano.Sdp.UserFramework;
using System.Linq;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;

namespace Ixrano.Sdp.Job.UI
{
    public partial class JobType : UserControl, IView
    {
        private JobModelWrapper _wrapper;

        /// <summary>
        /// This is non-null only while a save or print selection runs, and FileSave and FilePrint
        /// use it as a reentry guard.
        /// </summary>
        private string _output;
        /// <summary>
        /// Holds the last element of the most recent navigation path list; it is the name
        /// StartBatchSave receives.
        /// </summary>
        private string _saveFileName;
        /// <summary>
        /// Holds the latest value from either navigation-path event, handed to the wrapper before
        /// each batch.
        /// </summary>
        private string _navPath;
        private string _vehicleId;

        /// <summary>The other components' views put into this screen, with their wrappers; they close with it</summary>
        private readonly List<KeyValuePair<IView, IModelWrapper>> _heldViews = new List<KeyValuePair<IView, IModelWrapper>>();

        public void Initialize(IModelWrapper wrapper)
        {
            _wrapper = wrapper as JobModelWrapper;
            // Any other wrapper type is rejected here, before a single handler is attached, so
            // nothing is left subscribed.
            if (_wrapper == null) 
                throw new ArgumentException("Wrong wrapper type");

            // Each += below has a matching -= in ViewClosing; keep the two lists in step when
            // adding an event, or the handler outlives the screen.
            MenuEvents.MenuItems["MainMenuFileSave"].Clicked += FileSave;
            MenuEvents.MenuItems["MainMenuFilePrint"].Clicked += FilePrint;
            MenuEvents.MenuItems["MainMenuFileOpen"].Clicked += FileOpen;

            EventManager.Event<EventArgs>("Product.SaveInfo").Activated += FileSave;
            EventManager.Event<EventArgs>("Product.PrintInfo").Activated += FilePrint;

            EventManager.Event<GenericEventArgs<List<string>>>("Product.ElectricalNavigationPathChanged").Activated += SaveFileName;
            EventManager.Event<GenericEventArgs<List<string>>>("Product.SpecificationNavigationPathChanged").Activated += SaveFileName;
            EventManager.Event<GenericEventArgs<List<string>>>("Product.UserFunction.FunctionalNavigationPathChanged").Activated += SaveFileName;

            // The electrical path event has two handlers: SaveFileName takes the list's last
            // element and VehicleId its first.
            EventManager.Event<GenericEventArgs<List<string>>>("Product.ElectricalNavigationPathChanged").Activated += VehicleId;

            EventManager.Event<GenericEventArgs<string>>("Product.NavigationPath").Activated += NavPath;
            EventManager.Event<GenericEventArgs<string>>("Product.SpecificationNavigationPath").Activated += NavPath;
            
            SubscribeForExternalEvents();
        }

        public void ModelLoaded()
        {
        }

        public void ViewClosing()
        {
            MenuEvents.MenuItems["MainMenuFileSave"].Clicked -= FileSave;
            MenuEvents.MenuItems["MainMenuFilePrint"].Clicked -= FilePrint;
            MenuEvents.MenuItems["MainMenuFileOpen"].Clicked -= FileOpen;

            EventManager.Event<EventArgs>("Product.SaveInfo").Activated -= FileSave;
            EventManager.Event<EventArgs>("Product.PrintInfo").Activated -= FilePrint;
            
            EventManager.Event<GenericEventArgs<List<string>>>("Product.ElectricalNavigationPathChanged").Activated -= SaveFileName;
            EventManager.Event<GenericEventArgs<List<string>>>("Product.SpecificationNavigationPathChanged").Activated -= SaveFileName;
            EventManager.Event<GenericEventArgs<List<string>>>("Product.UserFunction.FunctionalNavigationPathChanged").Activated -= SaveFileName;

            EventManager.Event<GenericEventArgs<List<string>>>("Product.ElectricalNavigationPathChanged").Activated -= VehicleId;
            
            EventManager.Event<GenericEventArgs<string>>("Product.NavigationPath").Activated -= NavPath;
            EventManager.Event<GenericEventArgs<string>>("Product.SpecificationNavigationPath").Activated -= NavPath;

            UnsubscribeForExternalEvents();

            // Held views and wrappers are closed after this control's own handlers are gone; a
            // null view or wrapper in a pair is skipped.
            foreach (KeyValuePair<IView, IModelWrapper> held in _heldViews)
            {
                if (held.Key != null)
                    held.Key.ViewClosing();
                if (held.Value != null)
                    held.Value.ViewClosing();
            }
        }

        /// <summary>Keeps a view put into this screen, and its wrapper, so that they close with the screen</summary>
        public void Hold(IView view, IModelWrapper wrapper)
        {
            _heldViews.Add(new KeyValuePair<IView, IModelWrapper>(view, wrapper));
        }
    
        /// <summary>
        /// Brute force search of indata
        /// </summary>
        protected void findViews(string header, bool foundTabItem, FrameworkElement currentElement, List<ViewSelectionData> viewlist)
        {
            // A hidden or collapsed element ends the search for its whole subtree, so views on
            // invisible panels are not listed.
            if (((UIElement)currentElement).Visibility != Visibility.Visible)
                return;
            
            // Test order matters: UserControl and TabItem both derive from ContentControl, and
            // TabControl is an ItemsControl, so the specific cases must be checked first.
            UserControl UC = currentElement as UserControl;
            if (UC != null)
            {
                // A user control is listed only once a tab item has been passed, and its own
                // content is not searched; one met before any tab item is dropped along with its
                // subtree.
                if (foundTabItem)
                {
                    string viewId = UC.Name;
                    // An unnamed control is recorded as NoId!, which matches none of the
                    // exclusions in ConfigureSelection.
                    if (viewId.Length == 0)
                        viewId = "NoId!";
                  
                    ViewSelectionData VSD = new ViewSelectionData(header, viewId);
                    if(VSD !=null) viewlist.Add(VSD);
                }
                return;
            }
            
            TabItem TI = currentElement as TabItem;
            if (TI != null)
            {
                // A tab item with OverridesDefaultStyle is searched only when selected, and it
                // keeps the current header and flag instead of starting a new one.
                if (TI.OverridesDefaultStyle == true)
                {
                    if (TI.IsSelected)
                    {
                        FrameworkElement TIC = TI.Content as FrameworkElement;
                        if (TIC != null)
                            findViews(header, foundTabItem, TIC, viewlist);
                    }
                    return;
                }

                // The first ordinary tab item met names the views below it. Under a tab headed
                // Wiring, for example, a user control is listed as Wiring plus its name. Disabled
                // tab items at this level are skipped.
                if (foundTabItem == false)
                {
                    if (TI.IsEnabled)
                    {
                        FrameworkElement TIC = TI.Content as FrameworkElement;
                        if (TIC != null)
                            findViews(TI.Header.ToString(), true, TIC, viewlist);
                    }
                }
                else
                {
                    // Inside a tab item already found, nested tab items are searched whether
                    // enabled or not, and the outer header is kept.
                    FrameworkElement TIC = TI.Content as FrameworkElement;
                    if (TIC != null)
                        findViews(header, foundTabItem, TIC, viewlist);
                }
                return;
            }
            
            ContentControl CC = currentElement as ContentControl;
            if (CC != null)
            {
                FrameworkElement child = CC.Content as FrameworkElement;
                if (child != null)
                    findViews(header, foundTabItem, child, viewlist);
                return;
            }
            
            Panel child1 = currentElement as Panel;
            if (child1 != null)
            {
                foreach (object Element in child1.Children)
                {
                    FrameworkElement FE = Element as FrameworkElement;
                    if (FE != null)
                        findViews(header, foundTabItem, FE, viewlist);
                }
                return;
            }
            
            ItemsControl child2 = currentElement as ItemsControl;
            if (child2 != null)
            {
                // Only items that are elements themselves are followed, so data items shown
                // through templates are not searched.
                foreach (object Element in child2.Items)
                {
                    FrameworkElement FE = Element as FrameworkElement;
                    if (FE != null)
                        findViews(header, foundTabItem, FE, viewlist);
                }
                return;
            }
            
        }
        /// <summary>
        /// Collects the selected tab's views and sends the ECU specification view on its own. The
        /// rest go to SendToPrint directly or after the user chooses. The parameter shadows the
        /// field and holds either save or print.
        /// </summary>
        private void ConfigureSelection(String _output)
        {
            TabControl TC = null;
            TC = GetTabControl();
            List<ViewSelectionData> viewlist = new List<ViewSelectionData>();
            List<ViewSelectionData> Buffer = new List<ViewSelectionData>();

            //First we search the selected product info tab item if selected view is that tabitem
            foreach (TabItem TI in TC.Items)
            {
                //get the selected item and start search for views.
                if (TI.IsSelected==true)
                {
                    FrameworkElement FE = TI.Content as FrameworkElement;
                    if (FE != null)
                    {
                        // The product info tab counts as a tab item already found: its views get
                        // an empty header, and no other tab is searched after it.
                        if (TI.Name == "productInfoTabItem")
                            findViews("", true, FE, viewlist);
                        else
                            findViews("", false, FE, viewlist);
                    }
                    
                    if (TI.Name == "productInfoTabItem") break;
                }
            }

            //Clear out the controls that we do not want to export
            foreach (ViewSelectionData VSD in viewlist)
            {
                // These view ids are never offered for export; a new view that must not be printed
                // or saved needs its id added here.
                if (VSD.ViewId == "_ServerTest" || VSD.ViewId == "_showAdjustableProperties" || VSD.ViewId == "_FunctionTest" || VSD.ViewId == "showFunctionAdjust" ||
                    VSD.ViewId == "_ECUFamilyDescription" || VSD.ViewId == "_ServerDescription" || VSD.ViewId == "_showReadActivate" || VSD.ViewId == "_UserFunctionCategoryDescription" || VSD.ViewId == "_UserFunctionDescription" ||
                    VSD.ViewId == "_specificationNavigator" || VSD.ViewId == "TheSpecificationNavigationPath" || VSD.ViewId == "_specificationOverview" || VSD.ViewId == "checkUserFunctionDTCs" ||
                    VSD.ViewId == "_programRebuildExternal" || VSD.ViewId == "_programRebuildLocal" || VSD.ViewId == "_CircuitDescription" || VSD.ViewId == "_showCampaign" || VSD.ViewId == "_ioLogger" || VSD.ViewId == "_adjustEcuProperties" || VSD.ViewId == "_OperationalData")
                    continue;


                // The ECU specification view is sent at once, outside any batch, as a save or
                // print event by mode, and is not offered for selection.
                if (VSD.ViewId == "_ECUSpecificationDescription")
                {
                    if (_output != "save")
                        _wrapper.RaisePrintEvent(VSD.ViewId);
                    else
                        _wrapper.RaiseSaveEvent(VSD.ViewId);

                }
                else
                {
                    Buffer.Add(VSD);
                }
            }
            
            // Exactly one remaining view goes straight out. With none or several,
            // ShowPrintSelection opens, on an empty list in the first case.
            if (Buffer.Count == 1)
            {
                SendToPrint(Buffer, _output);
            }
            else
            {
                ShowPrintSelection SPS = new ShowPrintSelection(Buffer,_wrapper);
                SPS.ShowDialog();

                // A dialog that does not return true sends nothing; otherwise the dialog's
                // ViewList is sent.
                if (SPS.DialogResult == true)
                    SendToPrint(SPS.ViewList, _output);
            }
        }

        /// <summary>
        /// Sends all chosen views as one batch. The stored path and vehicle id go to the wrapper
        /// first, then a save or print batch opens, a print event is raised per view id in list
        /// order, and the matching batch closes. An empty list does nothing at all.
        /// </summary>
        protected void SendToPrint(System.Collections.Generic.List<ViewSelectionData> ViewList, String _output)
        {
            if (ViewList.Count == 0)
                return;

            _wrapper.SetNavigationPath(_navPath);
            _wrapper.SetCurrentVehicleId(_vehicleId);

            // Save passes _saveFileName, which stays null until some navigation path event has
            // arrived.
            if (_output == "save")
                _wrapper.StartBatchSave(_saveFileName);
            else
                _wrapper.StartBatchPrint();

            foreach (ViewSelectionData VSD in ViewList)
            {
                // The same RaisePrintEvent call is made in both modes; only the Start and End pair
                // chosen around it differs.
                _wrapper.RaisePrintEvent(VSD.ViewId);
            }

            if (_output == "save")
                _wrapper.EndBatchSave();
            else
                _wrapper.EndBatchPrint();
        }

        /// <summary>
        /// A product view printed inside the selection asks for File -> Print again through
        /// "Product.PrintInfo"; while a selection runs (_output set) that is the one running.
        /// </summary>
        void FileSave(object sender, EventArgs e)
        {
            if (_output != null)
                return;
            _output = "save";
            try
            {
                ConfigureSelection(_output);
            }
            finally
            {
                // The flag is cleared in finally so that an exception during the selection cannot
                // leave _output set, which would make every later save or print return at the
                // guard.
                _output = null;
            }
        }

        void FilePrint(object sender, EventArgs e)
        {
            if (_output != null)
                return;
            _output = "print";
            try
            {
                ConfigureSelection(_output);
            }
            finally
            {
                _output = null;
            }
        }

        void FileOpen(object sender, EventArgs e)
        {
            _wrapper.OpenInfo();
        }

        private void SaveFileName(object sender, GenericEventArgs<List<string>> e)
        {
            // An empty path list keeps the previous file name; for a list A, B, C the file name
            // becomes C.
            if (e.Value.Count > 0)
            {
                _saveFileName = e.Value.Last<string>();
            }
        }

        private void VehicleId(object sender, GenericEventArgs<List<string>> e)
        {
            if (e.Value.Count > 0)
            {
                // For A, B, C the vehicle id becomes A; it goes to the wrapper at once and again
                // before each batch.
                _vehicleId = e.Value.First<string>();
                _wrapper.SetCurrentVehicleId(_vehicleId);
            }
        }

        private void NavPath(object sender, GenericEventArgs<string> e)
        {
            // Either navigation-path event overwrites this, so the latest one wins.
            _navPath = e.Value;
        }

        /// <summary>The job layout's main tab control, searched for views to print or save.</summary>
        protected virtual TabControl GetTabControl()
        {
            // Subclasses override this to supply the tab control ConfigureSelection iterates; the
            // base supplies none.
            return null;
        }

        /// <summary>Subscribes the job layout's own events; called at the end of Initialize.</summary>
        protected virtual void SubscribeForExternalEvents()
        {
        }

        /// <summary>Removes what SubscribeForExternalEvents subscribed; called at the end of ViewClosing.</summary>
        protected virtual void UnsubscribeForExternalEvents()
        {
        }
    }
}
