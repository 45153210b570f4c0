using System;
using System.Collections.ObjectModel;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.Product.User
{
    ///<summary>
    /// The SOPS revisions of the product, shown as HTML texts under a navigation path header.
    ///</summary>
    public class SopsRevisionModelWrapper : ModelWrapper
    {
        private readonly ObservableCollection<string> _sopsText = new ObservableCollection<string>();
        private string _navigationPath;

        public ObservableCollection<string> SopsText
        {
            get { return _sopsText; }
        }

        public string NavigationPath
        {
            get { return _navigationPath; }
        }

        public void HeaderNavigationPath(string path)
        {
            _navigationPath = path;
            NotifyPropertyChanged("NavigationPath");
        }

        /// <summary>Adds one revision text; the view joins them in this order.</summary>
        public void AddSopsRevision(string text)
        {
            _sopsText.Add(text);
        }

        /// <summary>The revisions are listed; the view shows them.</summary>
        public void AddSopsRevisions()
        {
            NotifyPropertyChanged("SopsText");
        }

        public void printSopsRevision()
        {
            EventManager.Invoke("Product.PrintInfo", this, new EventArgs());
        }
    }
}
