namespace Ixrano.Sdp.ECU.User
{
    using System;
    using System.Collections.ObjectModel;
    using Ixrano.Sdp.EventBroker;
    using Ixrano.Sdp.UserFramework.User;

    /// <summary>
    /// Model wrapper class.
    /// </summary>
    public partial class ServerTestModelWrapper : ModelWrapper
    {
        /// <summary>
        /// Subscribes for server selection changes.
        /// </summary>
        public void Initialized()
        {
            // This subscribes to the same event as SubscribeForExternalEvents. Calling both, or
            // calling this one twice, makes the handler run once per subscription.
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.ServerSelectionChanged")
                .Activated += this.OnServerSelectionChanged;
        }

        /// <summary>
        /// Called to notify that the view is about to close by clicking the close button.
        /// </summary>
        public override void ViewClosing()
        {
            // This removes one subscription, which is the counterpart to Initialized.
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.ServerSelectionChanged")
                .Activated -= this.OnServerSelectionChanged;
        }

        /// <summary>
        /// Gets the list from ServerManwaer.
        /// </summary>
        public ObservableCollection<ServerItem> CurrentServerTests
        {
            get { return this._serverTestList; }
        }

        /// <summary>
        /// List of ServerTests.
        /// </summary>
        private ObservableCollection<ServerItem> _serverTestList = new ObservableCollection<ServerItem>();

        /// <summary>
        /// Subscribes for external events.
        /// </summary>
        private void SubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.ServerSelectionChanged")
                .Activated += this.OnServerSelectionChanged;
        }

        /// <summary>
        /// Unsubscribes from external events.
        /// </summary>
        private void UnsubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.ServerSelectionChanged")
                .Activated -= this.OnServerSelectionChanged;
        }
    }
}
