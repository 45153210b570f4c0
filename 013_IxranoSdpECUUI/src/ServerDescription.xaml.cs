namespace Ixrano.Sdp.ECU.UI
{
    using System.Windows.Controls;
    using System.Windows.Controls.SDP3Extensions;
    using Ixrano.Sdp.ECU.User;
    using Ixrano.Sdp.EventBroker;
    using Ixrano.Sdp.UserFramework;

    /// <summary>
    /// Interaction logic for ServerDescription.xaml.
    /// </summary>
    public partial class ServerDescription : UserControl, IView
    {
        private ServerDescModelWrapper _wrapper;

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerDescription"/> class.
        /// </summary>        
        public ServerDescription()
        {
            this.InitializeComponent();
        }

        private void SubscribeForExternalEvents()
        {
            // The event name and argument type must match the publisher's exactly, or this
            // subscribes to a different event and the panel never updates.
            EventManager.Event<GenericEventArgs<System.IntPtr>>("Product.ServerSelectionChanged").Activated +=
                new System.EventHandler<GenericEventArgs<System.IntPtr>>(ServerSelectionChanged);
        }

        private void UnsubscribeForExternalEvents()
        {
            // Removing with a new delegate instance works because delegate equality compares
            // target and method, so this detaches the handler added on subscribe. If the view
            // closes without a prior ModelLoaded, removal is a no-op.
            EventManager.Event<GenericEventArgs<System.IntPtr>>("Product.ServerSelectionChanged").Activated -=
                new System.EventHandler<GenericEventArgs<System.IntPtr>>(ServerSelectionChanged);
        }

        private void ShowServerInfo(ServerInfo serverInfo)
        {
            System.Text.StringBuilder htmlText = new System.Text.StringBuilder();
            htmlText.AppendFormat("{0}", serverInfo.PurposePresentation);

            Description.TryParseHTML(htmlText.ToString(), false);
        }

        /// <summary>
        /// The initialize method.
        /// </summary>       
        /// <param name="wrapper">Wrapper for the view</param>
        public void Initialize(IModelWrapper wrapper)
        {
            // The "as" cast yields null rather than throwing when the wrapper is not a
            // ServerDescModelWrapper.
            this._wrapper = wrapper as ServerDescModelWrapper;
        }

        /// <summary>
        /// This method is called when the model is loaded.
        /// </summary>       
        public void ModelLoaded()
        {
            this.SubscribeForExternalEvents();
        }

        /// <summary>
        /// Called before closing the view
        /// </summary>        
        public void ViewClosing()
        {
            this.UnsubscribeForExternalEvents();
        }

        private void ServerSelectionChanged(object sender, GenericEventArgs<System.IntPtr> e)
        {
            // _wrapper is null if Initialize received a wrapper of another type, so this call
            // would then throw.
            ServerInfo ServerInfo = _wrapper.ServerSelectionChanged(sender, e);
            ShowServerInfo(ServerInfo);
        }
    }
}
