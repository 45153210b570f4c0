/*
 * Shows the purpose and explanation of the selected user function as HTML in the Description
 * control. ModelLoaded subscribes to the user-function selection event and ViewClosing removes the
 * handler. On each event the wrapper is asked for the function's info, and that info is rendered.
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
    /// Interaction logic for UserFunctionDescription.xaml
    /// </summary>
    public partial class showUserFunctionDescription : UserControl, IView
    {
        /// <summary>
        /// Set by Initialize through an as-cast, so it is null for any other wrapper type;
        /// selection handling needs a UserFunctionDescModelWrapper.
        /// </summary>
        private UserFunctionDescModelWrapper _wrapper;

        public showUserFunctionDescription()
        {
            InitializeComponent();
        }

        private void UnsubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.UserFunction.UserFunctionSelectionChanged").Activated -= new EventHandler<GenericEventArgs<IntPtr>>(UserFuntionSelectionChanged);
        }

        private void SubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.UserFunction.UserFunctionSelectionChanged").Activated += new EventHandler<GenericEventArgs<IntPtr>>(UserFuntionSelectionChanged);
        }
   
        private void ShowUserFunctionInfo(UserFunctionInfo userFunctionInfo)
        {
            // Purpose and explanation are joined with no separator and, unlike the category view,
            // no encoding header, so each text must carry its own markup. Both are parsed as HTML
            // as-is.
            StringBuilder strHTMLBuilder = new StringBuilder();
            strHTMLBuilder.AppendFormat("{0}", userFunctionInfo.PurposePresentation);
            strHTMLBuilder.AppendFormat("{0}", userFunctionInfo.ExplanationPresentation);
            Description.TryParseHTML(strHTMLBuilder.ToString(), false);
        }
        public void Initialize(IModelWrapper wrapper)
        {
            _wrapper = wrapper as UserFunctionDescModelWrapper;
        }

        public void ModelLoaded()
        {
            SubscribeForExternalEvents();
        }

        public void ViewClosing()
        {
            UnsubscribeForExternalEvents();
        }

        private void UserFuntionSelectionChanged(object sender, GenericEventArgs<IntPtr> e)
        {
            // The wrapper resolves the sender and event data into the function's info before it is
            // rendered.
            UserFunctionInfo userFunctionInfo = _wrapper.UserFunctionSelectionChanged(sender, e);
            ShowUserFunctionInfo(userFunctionInfo);
        }
    }
}
