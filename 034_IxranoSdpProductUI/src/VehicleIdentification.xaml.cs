using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Controls.SDP3Extensions;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.Product.User;

namespace Ixrano.Sdp.Product.UI
{
    /// <summary>
    /// Interaction logic for VehicleIdentification.xaml
    /// </summary>
    public partial class VehicleIdentification : System.Windows.Controls.UserControl, IView
    {
        private User.VehicleIdentificationModelWrapper _wrapper;

        public VehicleIdentification()
        {
            InitializeComponent();
            // Subscribes in the constructor, not in ModelLoaded; ViewClosing must run to detach,
            // or the broker keeps this view alive.
            SubscribeForExternalEvents();
        }

        #region Event Management

        /// <summary>
        /// Subscribes to external events.
        /// </summary>
        private void SubscribeForExternalEvents()
        {
            //From either downloads specific or Vehicle Specification tested
            EventManager.Event<GenericEventArgs<List<String>>>("Product.VehicleIdentificationAddText").Activated += VehicleIdentification_Activated;
            EventManager.Event<GenericEventArgs<String>>(@"Job.Print").Activated += PrintVehicleIdentification;
        }


        /// <summary>
        /// Unsubscribes from external events.
        /// </summary>
        private void UnsubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<List<String>>>("Product.VehicleIdentificationAddText").Activated -= VehicleIdentification_Activated;
            EventManager.Event<GenericEventArgs<String>>(@"Job.Print").Activated -= PrintVehicleIdentification;
        }
        #endregion Event Management

        #region Event Handlers

        /// <summary>
        /// Called when Event named "Product.VehicleIdentificationAddText" is raised.
        /// </summary>
        /// <remarks>
        /// Adds text to the preReport part of the main window
        /// </remarks>
        /// <param name="sender">Sender</param>
        /// <param name="e">Text information.</param>
        void VehicleIdentification_Activated(object sender, GenericEventArgs<List<String>> e)
        {
            StringBuilder html = new StringBuilder();
            // Fragments are joined with no separator, so each must carry its own markup or
            // spacing.
            foreach (var item in e.Value)
            {
                html.Append(item);
            }

            // The whole document is replaced with the joined text on every event; earlier text is
            // not kept.
            ProductDesc.TryParseHTML(html.ToString(), false);
            
        }

        #endregion 

        #region IView Members

        /// <summary>
        /// Sets the logic view of the view
        /// </summary>
        /// <param name="wrapper">Should always be castable to VehicleIdentificationModelWrapper.</param>
        public void Initialize(IModelWrapper wrapper)
        {
            _wrapper = wrapper as User.VehicleIdentificationModelWrapper;
        }

        /// <summary>
        /// Notice that this view is loaded and that the model is
        /// serialized correctly set.
        /// </summary>
        public void ModelLoaded()
        {
            
        }

        /// <summary>
        /// This view is closing. Unsubscribes from events.
        /// </summary>
        public void ViewClosing()
        {
            UnsubscribeForExternalEvents();
        }

        /// <summary>
        /// Called when something in the window is printed
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Document name</param>
        private void PrintVehicleIdentification(object sender, GenericEventArgs<String> e)
        {
            // The print job names its target; only a job carrying this control's Name prints the
            // identification.
            if (Name == e.Value)
            {
                _wrapper.PrintVehicleIdentification();
            }
        }

        #endregion IView Members

        #region BUGFIXES

        /// <summary>
        /// Passes the navigation path to the model.
        /// </summary>
        /// <param name="navPath"></param>
        private void HeaderNavigationPath(string navPath)
        {
            // Throws when Initialize was given a wrapper of another type, since the cast then
            // yields null.
            _wrapper.HeaderNavigationPath(navPath);
        }

        #endregion BUGFIXES
    }
}
