/*
 * Shows the scenarios of a selected use case in a list and keeps other views in step through named
 * events on the event broker. Initialize binds the list to the wrapper's use-case collection and
 * registers this view with the navigator. Initialize must run before ModelLoaded, which subscribes
 * to the selection, print and diagram-size events; ViewClosing removes those handlers. Selecting a
 * scenario publishes its name. A print request walks every scenario, publishing each selection and
 * handing the last reported diagram size to the wrapper.
 */
using System;
using System.Windows.Controls;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.UserFramework.UI;
using System.Windows;
using Ixrano.Sdp.UserFunction.User;
using Ixrano.Sdp.NavigationFramework;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;

namespace Ixrano.Sdp.UserFunction.UI {
    /// <summary>
    /// Interaction logic for FunctionalDiagram.xaml
    /// </summary>
    public partial class FunctionalDiagram : UserControl, IView, INavigationFind {
        /// <summary>
        /// Set by Initialize; the event handlers and printing use it, so they assume Initialize has
        /// run.
        /// </summary>
        private FunctionalDiagramModelWrapper _wrapper;
        /// <summary>
        /// Holds the last size published on the diagram-size event. It stays 0 by 0 until such an
        /// event arrives, and printing then passes zeros.
        /// </summary>
        private Size _diagramSize;
        public FunctionalDiagram() {
            InitializeComponent();
        }

        /// <summary>
        /// Selects the list item whose Name equals id; the loop does not stop at a match, so with
        /// duplicate names the last one stays selected. Every item must be a
        /// FunctionalDiagramUseCaseObject or the cast throws, and ItemsSource is only set by
        /// Initialize.
        /// </summary>
        public void SelectControlItem(string name, string id) {
            foreach (var navTreeItem in ScenarioView.ItemsSource) {
                if (((FunctionalDiagramUseCaseObject)(navTreeItem)).Name == id) {
                    ScenarioView.SelectedItem = (FunctionalDiagramUseCaseObject)navTreeItem;
                }
            }
        }

        private void SubscribeForExternalEvents() {
            string eventName = "";
            eventName = "Product.UserFunction.UseCaseSelectionChanged";
            EventManager.Event<GenericEventArgs<IntPtr>>(eventName).Activated += new EventHandler<GenericEventArgs<IntPtr>>(FunctionalDiagram_Activated);

            eventName = "Job.Print";
            EventManager.Event<GenericEventArgs<string>>(eventName).Activated += new EventHandler<GenericEventArgs<string>>(PrintFunctionalDiagram);

            eventName = "UserFunction.Msc.CurrentFunctionalDiagramSize";
            EventManager.Event<GenericEventArgs<Size>>(eventName).Activated += new EventHandler<GenericEventArgs<Size>>(CurrentFunctionalDiagramSize);
        }

        /// <summary>
        /// A new delegate for the same method on this instance compares equal to the one added in
        /// SubscribeForExternalEvents, so each line here names the handler added there.
        /// </summary>
        private void UnsubscribeForExternalEvents() {
            string eventName = "";
            eventName = "Product.UserFunction.UseCaseSelectionChanged";
            EventManager.Event<GenericEventArgs<IntPtr>>(eventName).Activated -= new EventHandler<GenericEventArgs<IntPtr>>(FunctionalDiagram_Activated);

            eventName = "Job.Print";
            EventManager.Event<GenericEventArgs<string>>(eventName).Activated -= new EventHandler<GenericEventArgs<string>>(PrintFunctionalDiagram);

            eventName = "UserFunction.Msc.CurrentFunctionalDiagramSize";
            EventManager.Event<GenericEventArgs<Size>>(eventName).Activated -= new EventHandler<GenericEventArgs<Size>>(CurrentFunctionalDiagramSize);
        }

        /// <summary>
        /// After the wrapper refreshes the scenarios for the use case in e.Value, selecting index 0
        /// raises ScenarioView_SelectionChanged, so the first scenario's name is published; an
        /// empty list publishes nothing.
        /// </summary>
        private void FunctionalDiagram_Activated(object sender, GenericEventArgs<IntPtr> e) {
            _wrapper.showScenarios(e.Value);
            if (ScenarioView.Items.Count > 0) {
                ScenarioView.SelectedIndex = 0;
            }
        }
        public void Initialize(IModelWrapper wrapper) {
            _wrapper = wrapper as FunctionalDiagramModelWrapper;
            // Any other wrapper type, or null, is rejected here rather than failing later in a
            // handler.
            if (_wrapper == null) throw new NullReferenceException();
            ScenarioView.ItemsSource = _wrapper.UseCaseObjectCollection;
            // The chart's reference menus navigate to scenarios, which this view selects.
            Navigator.RegisterService(MscModelWrapper.ScenarioService, this);
        }

        public void ModelLoaded() {
            SubscribeForExternalEvents();
        }

        public void ViewClosing() {
            UnsubscribeForExternalEvents();
        }

        private void ScenarioView_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Only the first added item is published; clearing the selection adds nothing and
            // sends no event.
            if (e.AddedItems.Count > 0) {
                FunctionalDiagramUseCaseObject useCaseObject = e.AddedItems[0] as FunctionalDiagramUseCaseObject;
                GenericEventArgs<string> args = new GenericEventArgs<string>(useCaseObject.Name);
                EventManager.Invoke("UserFunction.FunctionalDiagram.ScenarioViewSelectionChanged", this, args);
            }
        }

        private void PrintFunctionalDiagram(object sender, GenericEventArgs<string> e) {
            TabControl tabControlParent = new TabControl();
            TabItem tabItemParent = new TabItem();
            // Finds the enclosing TabControl through its ContentControl and TabItem parents and
            // reads the tab kept in its Tag, so that tab can be reselected after printing. A
            // parent of another type throws and is ignored, leaving the placeholder objects
            // created above.
            try {
                ContentControl cc = (ContentControl)this.Parent;
                TabItem ti = (TabItem)cc.Parent;
                tabControlParent = ti.Parent as TabControl;
                if (tabControlParent != null)
                {
                    tabItemParent = tabControlParent.Tag as TabItem;
                }
            }
            catch (Exception) { }
            // A print job carries the name of the view to print; requests for other names are
            // ignored.
            if (e.Value == this.Name) {
                ContentControl contentControl = Parent as ContentControl;
                TabItem targetTabItem = contentControl.Parent as TabItem;
                // Brings the hosting tab forward, focuses it and forces a layout pass before the
                // scenarios are printed.
                targetTabItem.BringIntoView();
                targetTabItem.Focus();
                targetTabItem.UpdateLayout();

                // For each scenario in list order, the selection event is published first, then
                // the print event, then the wrapper receives the stored size truncated to whole
                // units, e.g. 812.7 by 400.2 becomes 812 by 400.
                for (int i = 0; i < ScenarioView.Items.Count; i++) {
                    FunctionalDiagramUseCaseObject useCaseObject = ScenarioView.Items[i] as FunctionalDiagramUseCaseObject;
                    GenericEventArgs<string> args = new GenericEventArgs<string>(useCaseObject.Name);
                    EventManager.Invoke("UserFunction.FunctionalDiagram.ScenarioViewSelectionChanged", this, args);
                    EventManager.Invoke("UserFunction.FunctionalDiagram.PrintFunctionalDiagram", this, args);
                    _wrapper.FunctionalDiagramToPrint((int)_diagramSize.Width, (int)_diagramSize.Height, useCaseObject.Name, useCaseObject.UseCase);
                }

                // Returns the TabControl to the tab held in its Tag.
                if (tabControlParent != null && tabItemParent != null)
                {
                    tabControlParent.SelectedItem = tabItemParent;
                }
            }
        }

        private void CurrentFunctionalDiagramSize(object sender, GenericEventArgs<Size> e) {
            _diagramSize = e.Value;
        }
    }
}
