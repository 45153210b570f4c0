using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.ScommWrapper;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.EventBroker;

namespace Ixrano.Sdp.Product.UI
{
    /// <summary>
    /// Interaction logic for ECUSpecificationDescription.xaml
    /// </summary>
    public partial class ECUSpecificationDescription : System.Windows.Controls.UserControl, IView
    {
        private User.SpecificationNavigatorModelWrapper _wrapper;

        public ECUSpecificationDescription()
            :this(true)
        {
        }

        public ECUSpecificationDescription(bool withEvent)
        {
            // Must run before InitializeComponent so the XAML bindings, which read this property
            // through the DataContext, see the navigator that exists when this view is built.
            specificationNavigator =  specificationNavigator.Instance;
            InitializeComponent();
            //Indicates that the underlaying object will be peek in xaml.
            _ECUSpecificationDescription.DataContext = this;
            if(withEvent)
            {
                // Only the event-wired instance subscribes; the copies built for printing or
                // saving pass false, so they never print or save themselves again.
                EventManager.Event<GenericEventArgs<string>>(@"Job.Print").Activated += specificationNavigator__printEventHandler;
                EventManager.Event<GenericEventArgs<string>>("Job.Save").Activated += specificationNavigator__saveEventHandler;
                // Also listens to the navigator's static events, so a tree context menu and a
                // broker job both reach this handler.
                UI.specificationNavigator._printEventHandler += specificationNavigator__printEventHandler;
                UI.specificationNavigator._saveEventHandler += specificationNavigator__saveEventHandler;
            }
           
        }

        private void specificationNavigator__saveEventHandler(object sender, GenericEventArgs<string> e)
        {
            // Every subscribed instance receives the event, so only the one on screen acts.
            if (!IsVisible) return;
            var name = e.Value;

            //render a new layout without event triggers
            var newSpec = new ECUSpecificationDescription(false);
            // The file is named after the current unit's display name; the event's name value is
            // not used for it.
            var p = newSpec.specificationNavigator.CurrentSopsServer.Resource.NamePresentation;
            Sdp.PrintUI.PrintSaveFrameworkElement.SaveFrameworkElement(p, newSpec);
        }

        private void specificationNavigator__printEventHandler(object sender, GenericEventArgs<string> e)
        {
            if (!IsVisible) return;

            // Prints a new unsubscribed copy for the same reason the save handler does.
            ECUSpecificationDescription newSpec = new ECUSpecificationDescription(false);
            PrintUI.PrintSaveFrameworkElement.PrintFrameworkElement(newSpec);
        }

        public specificationNavigator specificationNavigator { get; set; }

        /// <summary>
        /// Sets the logic view of the view
        /// </summary>
        /// <param name="wrapper"></param>
        public void Initialize(IModelWrapper wrapper)
        {
            _wrapper = wrapper as User.SpecificationNavigatorModelWrapper;
        }

        /// <summary>
        /// Notice that this view is loaded and that the model is
        /// serialized and correclty set.
        /// </summary>
        public void ModelLoaded()
        {
            SubscribeForExternalEvents();
        }

        /// <summary>
        /// This view is closing.
        /// </summary>
        public void ViewClosing()
        {
            UnsubscribeForExternalEvents();
        }

        /// <summary>
        /// Subscribes to external events.
        /// </summary>
        private void SubscribeForExternalEvents()
        {
        }

        /// <summary>
        /// Unsubscribes from external events.
        /// </summary>
        private void UnsubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<string>>(@"Job.Print").Activated -= specificationNavigator__printEventHandler;
            EventManager.Event<GenericEventArgs<string>>("Job.Save").Activated -= specificationNavigator__saveEventHandler;
            UI.specificationNavigator._printEventHandler -= specificationNavigator__printEventHandler;
            UI.specificationNavigator._saveEventHandler -= specificationNavigator__saveEventHandler;
        }
    }
}
