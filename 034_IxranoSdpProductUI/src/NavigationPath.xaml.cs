using System;
using System.Windows.Controls;
using System.Windows.Controls.SDP3Extensions;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.UserFramework;
using System.Collections.Generic;

namespace Ixrano.Sdp.Product.UI
{
    public partial class NavigationPath : UserControl, IView
    {
        /// <summary>
        /// Set only in Initialize; stays null if the wrapper passed in is not a
        /// NavigationPathModelWrapper, and the two list handlers then throw.
        /// </summary>
        NavigationPathModelWrapper _wrapper;

        public NavigationPath()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Subscriptions are made in ModelLoaded, not in the constructor, so events arriving before
        /// the model is loaded are not handled and _wrapper is already assigned.
        /// </summary>
        void SubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<String>>("Product.NavigationPath").Activated +=
                NavigationPath_Activated;

            EventManager.Event<GenericEventArgs<List<string>>>("Product.ElectricalNavigationPathChanged").Activated +=
                this.SetElectricalNavigationPath_Activated;

            EventManager.Event<GenericEventArgs<List<string>>>("Product.UserFunction.FunctionalNavigationPathChanged").Activated +=
                this.SetFunctionalNavigationPath_Activated;
        }

        /// <summary>
        /// Must remove exactly the handlers added in SubscribeForExternalEvents, with the same
        /// event names and argument types, or the event manager keeps this view alive after it
        /// closes.
        /// </summary>
        void UnsubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<String>>("Product.NavigationPath").Activated -=
                NavigationPath_Activated;

            EventManager.Event<GenericEventArgs<List<string>>>("Product.ElectricalNavigationPathChanged").Activated -=
                this.SetElectricalNavigationPath_Activated;

            EventManager.Event<GenericEventArgs<List<string>>>("Product.UserFunction.FunctionalNavigationPathChanged").Activated -=
                this.SetFunctionalNavigationPath_Activated;
        }

        #region IView Members

        public void Initialize(IModelWrapper wrapper)
        {
            _wrapper = wrapper as NavigationPathModelWrapper;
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

        #region event handlers

        /// <summary>
        /// Delegate method which is triggered when navigation path has to be updated
        ///     - No state change is performed here
        /// </summary>
        public void NavigationPath_Activated(object sender, GenericEventArgs<String> e)
        {
            
            // The string arrives already formatted and is shown as it is in the label.
            NavigationPathView.Content = e.Value;
            
        }
        
        /// <summary>
        /// Delegate method which is triggered when  the Electrical navigation path has to be updated
        ///     - No state change is performed here
        /// </summary>
        void SetElectricalNavigationPath_Activated(object sender, GenericEventArgs<List<string>> e)
        {
            // The enum is passed as an int, so the wrapper tells electrical from functional paths
            // by its numeric value.
            _wrapper.SetNavigationPath(e.Value, (int)NavigationPathModelWrapper.BrowseType.Electrical);
        }

        /// <summary>
        /// Delegate method which is triggered when functional navigation path has to be updated
        ///     - No state change is performed here
        /// </summary>
        void SetFunctionalNavigationPath_Activated(object sender, GenericEventArgs<List<string>> e)
        {
            _wrapper.SetNavigationPath(e.Value, (int)NavigationPathModelWrapper.BrowseType.Functional);
        }

        #endregion
    }
}
