/*
 * Shows HTML text pushed over the event broker and forwards print requests addressed to this view.
 * It subscribes to both events in the constructor and unsubscribes in ViewClosing, so a view that
 * is never closed stays attached to both. Initialize must run before a matching print request
 * arrives, because printing goes through the wrapper it stores.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows.Controls;
using System.Windows.Controls.SDP3Extensions;

using Ixrano.Sdp.EventBroker;

using Ixrano.Sdp.Product.User;

using Ixrano.Sdp.UserFramework;

namespace Ixrano.Sdp.Product.UI
{
    /// <summary>
    /// Interaction logic for ElRelatedFpc.xaml
    /// </summary>
    public partial class ElRelatedFpc : UserControl, IView
    {
        private ElRelatedFpcModelWrapper _wrapper;
        
        public ElRelatedFpc()
        {
            InitializeComponent();
            SubscribeForExternalEvents();
        }

        void SubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<List<string>>>("Product.ElRelatedAddText").Activated += ElRelatedFpc_Activated;
            EventManager.Event<GenericEventArgs<string>>("Job.Print").Activated += PrintElRelatedFpc;
        }
        void UnsubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<List<string>>>("Product.ElRelatedAddText").Activated -= ElRelatedFpc_Activated;
            EventManager.Event<GenericEventArgs<string>>("Job.Print").Activated -= PrintElRelatedFpc;
        }


        #region IView Members

        public void Initialize(IModelWrapper wrapper)
        {
            _wrapper = wrapper as ElRelatedFpcModelWrapper;
        }

        public void ModelLoaded()
        {
            
        }

        public void ViewClosing()
        {
            UnsubscribeForExternalEvents();
        }

        #endregion

        void ElRelatedFpc_Activated(object sender, GenericEventArgs<List<string>> e)
        {
            if (e == null || e.Value == null)
            {
                return;
            }
                       
            // Fragments arrive as a list and are joined in order before a single parse; an empty
            // list gives an empty string to the parser.
            StringBuilder html = new StringBuilder();
            foreach (string htmlStr in e.Value)
            {                
                html.Append(htmlStr);
            }            
            ElRelatedFpcDesc.TryParseHTML(html.ToString(), false);           
        }

        private void PrintElRelatedFpc(object sender, GenericEventArgs<string> e)
        {
            // The print event carries a target name, and only the view whose Name matches acts, so
            // several instances can listen to the same event.
            if (this.Name == e.Value)
            {
                _wrapper.PrintElRelatedFpc();
            }
        }
    }
}
