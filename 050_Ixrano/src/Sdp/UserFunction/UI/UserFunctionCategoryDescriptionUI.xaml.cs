/*
 * Shows the purpose text of the selected user-function category as HTML in the Description
 * control. ModelLoaded subscribes to the category-selection event and ViewClosing removes the
 * handler. On each event the wrapper is asked for the category's info, and that info is rendered.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.SDP3Extensions;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.EventBroker;
using System.Text;
using Ixrano.Sdp.UserFramework.UI;
using System.Windows;
using Ixrano.Sdp.UserFunction.User;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;

namespace Ixrano.Sdp.UserFunction.UI {
    /// <summary>
    /// Interaction logic for UserFunctionCategoryDescription.xaml
    /// </summary>
    public partial class showUserFunctionCategoryDescription : UserControl, IView {
        private UserFunctionCategoryDescModelWrapper _wrapper;
        public showUserFunctionCategoryDescription() {
            InitializeComponent();
        }

        private void SubcribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.UserFunction.UserFunctionCategorySelectionChanged").Activated += new EventHandler<GenericEventArgs<IntPtr>>(UserFuntionCategorySelectionChanged);
        }

        private void UnsubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.UserFunction.UserFunctionCategorySelectionChanged").Activated -= new EventHandler<GenericEventArgs<IntPtr>>(UserFuntionCategorySelectionChanged);
        }

        private void ShowUserFunctionCategoryInfo(UserFunctionCategoryInfo userFunctionCategoryInfo)
        {
            // The page is the encoding header from the UserFunction resources, followed by the
            // purpose in a paragraph and an empty div. The purpose text is inserted as-is, so any
            // markup in it is parsed as HTML.
            StringBuilder strHTMLBuilder = new StringBuilder();
            string metaUTF = UIResources.Get<string>("UserFunction", "HtmlEncoding");
            strHTMLBuilder.Append(metaUTF);
            strHTMLBuilder.AppendFormat("<p>{0}</p><div/>",userFunctionCategoryInfo.PurposePresentation);
            Description.TryParseHTML(strHTMLBuilder.ToString(), false);
        }
        public void Initialize(IModelWrapper wrapper)
        {
            // There is no type check here: the field is null for any other wrapper type, so
            // selection handling needs a UserFunctionCategoryDescModelWrapper.
            _wrapper = wrapper as UserFunctionCategoryDescModelWrapper;
        }

        public void ModelLoaded()
        {
            SubcribeForExternalEvents();
        }

        public void ViewClosing()
        {
            UnsubscribeForExternalEvents();
        }
        private void UserFuntionCategorySelectionChanged(object sender, GenericEventArgs<IntPtr> e)
        {
            // The wrapper resolves the sender and event data into the category's info, which is
            // then rendered.
            UserFunctionCategoryInfo userFunctionCategoryInfo = _wrapper.UserFunctionCategorySelectionChanged(sender, e);
            ShowUserFunctionCategoryInfo(userFunctionCategoryInfo);
        }
    }
}
