/*
 * Shows the wrapper's Overview HTML in the Description control, but only when a
 * "Product.TypeChanged" event carries the value "Overview". Nothing is rendered on load.
 * ModelLoaded subscribes the handler, and ViewClosing removes it. Initialize must supply the
 * wrapper before that event can arrive.
 */
using System.Windows.Controls;
using Ixrano.Sdp.EventBroker;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;
using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.UserFramework;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls.SDP3Extensions;
using Ixrano.Sdp.Product.Enterprise;

namespace Ixrano.Sdp.Product.UI
{
    public partial class specificationOverview : UserControl, IView
    {
        private SpecificationOverviewModelWrapper _wrapper;

        public specificationOverview()
        {
            InitializeComponent();
        }


        private void SubscribeForExternalEvents()
        {
            // The broker keeps a delegate to this instance until the matching removal in
            // ViewClosing runs.
            EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").Activated += specificationOverviewSelected;
        }

        private void UnsubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<string>>("Product.TypeChanged").Activated -= specificationOverviewSelected;
        }       

        private void showSpecificationOverview()
        {
            Description.TryParseHTML(_wrapper.Overview, false);
          
        }
        #region IView Members
        public void Initialize(IModelWrapper wrapper)
        {
            // The as cast leaves the field null for any other wrapper type.
            _wrapper =  wrapper as SpecificationOverviewModelWrapper;
        }
      
        public void ModelLoaded()
        {
            SubscribeForExternalEvents();
           
        }

        public void ViewClosing()
        {
            UnsubscribeForExternalEvents();
        }        
           #endregion

        private void specificationOverviewSelected(object sender, GenericEventArgs<string> e)
        {
            // The comparison is exact and case-sensitive, so "overview" or any other tab value
            // leaves the display unchanged.
            if(e.Value == "Overview")
            {
                showSpecificationOverview();
            }             
        }

       
    }
}
