/*
 * Renders the SOPS text held by the model wrapper as HTML in SopsRevisionDesc and answers the
 * shared "Job.Print" and "Job.Save" events for this view. Initialize must run before ModelLoaded,
 * because ModelLoaded reads the wrapper to build the text. ModelLoaded also subscribes the two
 * handlers, and ViewClosing removes them. Each handler acts only when the event's string equals
 * this control's Name, so other views raising the same events are ignored.
 */
using System.Text;
using System.Windows.Controls;
using Ixrano.Sdp.EventBroker;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;
using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.UserFramework;
using System.Windows;
using System.Linq;
using Ixrano.Sdp.Product.Enterprise;
using System.Windows.Controls.SDP3Extensions;


namespace Ixrano.Sdp.Product.UI
{
    public partial class SopsRevision : UserControl, IView
    {
        private SopsRevisionModelWrapper _wrapper;

        public SopsRevision()
        {
            InitializeComponent();
        }


        private void SubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<string>>("Job.Print").Activated += PrintSopsRevision;
            EventManager.Event<GenericEventArgs<string>>("Job.Save").Activated += SaveSopsRevision;
        }

        private void UnsubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<string>>("Job.Print").Activated -= PrintSopsRevision;
            EventManager.Event<GenericEventArgs<string>>("Job.Save").Activated -= SaveSopsRevision;
        }

        #region IView Members

        public void Initialize(IModelWrapper wrapper)
        {
            // The as cast yields null for any other wrapper type, and every later member here
            // reads this field.
            _wrapper = wrapper as SopsRevisionModelWrapper;
        }

        public void ModelLoaded()
        {
            SubscribeForExternalEvents();
            SopsRevisionText();
        }

        public void ViewClosing()
        {
            UnsubscribeForExternalEvents();
        }

        #endregion

        private void SopsRevisionText()
        {
            var sopsTexts = _wrapper.SopsText;
            StringBuilder sb = new StringBuilder();
            
            // Pieces are joined with no separator, so "<p>a</p>" and "<p>b</p>" become
            // "<p>a</p><p>b</p>".
            foreach(var text in sopsTexts)
            {
                sb.Append(text);
            }
            SopsRevisionDesc.TryParseHTML( sb.ToString(), false);            
        }

        private void PrintSopsRevision(object sender, GenericEventArgs<string> e)
        {
            // The event is shared by all subscribed views, so the Name match picks out this one
            // instance.
            if(this.Name == e.Value)
            {
                _wrapper.printSopsRevision();
            }
        }

        /// <summary>A job's save that names this view saves the SOPS the revisions are of.</summary>
        private void SaveSopsRevision(object sender, GenericEventArgs<string> e)
        {
            if (this.Name == e.Value)
            {
                SopsUtility.SaveSops(ProductUIResources.GetResourceText("SaveSOPS"));
            }
        }

        private void HeaderNavigationPath(string path)
        {
            _wrapper.HeaderNavigationPath(path);
        }
        private void AddSopsRevisions()
        {
            _wrapper.AddSopsRevisions();
        }
    }
}
