using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Ixrano.Sdp.ECU.User;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.UserFramework;

namespace Ixrano.Sdp.ECU.UI
{
    /// <summary>
    /// Interaction logic for ECUSpecificationDescription.xaml
    /// </summary>
    public partial class ECUSpecificationDescription : UserControl, IView
    {
        private ECUSpecDescModelWrapper _wrapper;

        /// <summary>
        /// Creates an instance of ECUSpecificationDescription user control
        /// </summary>
        public ECUSpecificationDescription()
        {
            InitializeComponent();
            // The constructor subscribes and ModelLoaded subscribes again, replacing the first
            // handlers; ViewClosing must run to detach, or the broker keeps calling this control
            // after it closes.
            SubscribeForExternalEvents();
        }

        /// <summary>
        /// Initializes the specified wrapper.
        /// </summary>
        /// <param name="wrapper">The wrapper.</param>
        public void Initialize(IModelWrapper wrapper)
        {
            // The cast yields null for any other wrapper type, and both event handlers below use
            // _wrapper, so Initialize must receive an ECUSpecDescModelWrapper before events
            // arrive.
            _wrapper = wrapper as ECUSpecDescModelWrapper;
        }

        /// <summary>
        /// Models the loaded.
        /// </summary>
        public void ModelLoaded()
        {
            SubscribeForExternalEvents();
        }

        /// <summary>
        /// Views the closing.
        /// </summary>
        public void ViewClosing()
        {
            UnsubscribeForExternalEvents();
        }

        /// <summary>
        /// Performs the publish/subscribe registrations.
        /// </summary>
        private void SubscribeForExternalEvents()
        {
            UnsubscribeForExternalEvents();

            EventManager.Event<GenericEventArgs<IntPtr>>("Product.Specification.SelectionChanged").Activated +=
                ECUSelectionChanged;

            EventManager.Event<GenericEventArgs<string>>("Job.Print").Activated += PrintEcuSpecificationDescription;
        }


        /// <summary>
        /// Unsubscribes this instance from external events.
        /// </summary>
        private void UnsubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.Specification.SelectionChanged").Activated -=
                ECUSelectionChanged;

            EventManager.Event<GenericEventArgs<string>>("Job.Print").Activated -= PrintEcuSpecificationDescription;
        }

        /// <summary>
        /// ECU selection has been changed
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        private void ECUSelectionChanged(object sender, GenericEventArgs<IntPtr> e)
        {

            var numberOfServers = _wrapper.GetNumberOfServers(e);
            var ecuSpecificationInfoList = new List<ECUSpecificationInfo>();
           
            // One call per server index, from 0 to numberOfServers - 1; with a zero or negative
            // count no call is made.
            for (var i = 0; i < numberOfServers; i++)
            {
                var ecuSpecificationInfo = _wrapper.ECUSpecificationSelectionChanged(sender, e, i);
                ecuSpecificationInfoList.Add(ecuSpecificationInfo);
            }
        }

        /// <summary>
        /// Prints the ecu specification description.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Ixrano.Sdp.EventBroker.GenericEventArgs{System.String}"/> instance containing the event data.</param>
        private void PrintEcuSpecificationDescription(object sender, GenericEventArgs<string> e)
        {
            // Job.Print reaches every subscriber; only the view whose Name equals the event value
            // prints. The comparison is ordinal and case-sensitive.
            if (Name == e.Value)
            {
                _wrapper.PrintEcuSpecificationDescription();
            }
        }
    }
}
