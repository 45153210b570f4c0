using System;
using System.Collections.Generic;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.Product.User
{
    ///<summary>
    /// The navigation path of the navigator the user browses, shown above the views.
    ///</summary>
    public class NavigationPathModelWrapper : ModelWrapper
    {
        /// <summary>The navigator a path comes from.</summary>
        public enum BrowseType
        {
            Electrical,
            Functional
        }

        private BrowseType _browseType;

        public BrowseType CurrentBrowseType
        {
            get { return _browseType; }
        }

        /// <summary>Shows the path of the given navigator: its levels from the root, joined.</summary>
        public void SetNavigationPath(List<string> path, int browseType)
        {
            _browseType = (BrowseType)browseType;
            EventManager.Invoke("Product.NavigationPath", this, new GenericEventArgs<string>(string.Join(" > ", path.ToArray())));
        }
    }
}
