/*
 * Shows the description of the selected circuit as HTML and passes print requests on to the model
 * wrapper. Initialize stores the wrapper. ModelLoaded subscribes to the circuit-selection and
 * print events on the event broker, and ViewClosing removes those subscriptions. When the
 * selection changes, the wrapper turns the event into a CircuitInfo, and ShowCircuitInfo renders
 * it into the Description control. Initialize must run before ModelLoaded, because both handlers
 * use the stored wrapper.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.SDP3Extensions;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.Circuit.User;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;

namespace Ixrano.Sdp.Circuit.UI
{
    /// <summary>
    /// Interaction logic for CircuitDescription.xaml
    /// </summary>
    public partial class showCircuitDescription : UserControl, IView
    {
        /// <summary>
        /// Set by Initialize; the `as` cast leaves it null when the wrapper passed in is of another
        /// type.
        /// </summary>
        private CircuitDescModelWrapper _wrapper;

        public showCircuitDescription()
        {
            this.InitializeComponent();
        }

        private void SubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.CircuitSelectionChanged").Activated += new EventHandler<GenericEventArgs<IntPtr>>(CircuitSelectionChanged);
            EventManager.Event<GenericEventArgs<String>>("Job.Print").Activated += new EventHandler<GenericEventArgs<String>>(PrintCircuitInfo);
        }

        private void UnsubscribeForExternalEvents()
        {
            // A new delegate still removes the earlier subscription, because delegates with the
            // same target and method compare equal.
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.CircuitSelectionChanged").Activated -= new EventHandler<GenericEventArgs<IntPtr>>(CircuitSelectionChanged);
            EventManager.Event<GenericEventArgs<String>>("Job.Print").Activated -= new EventHandler<GenericEventArgs<String>>(PrintCircuitInfo);
        }
        private void ShowCircuitInfo(CircuitInfo circuitInfo)
        {
            StringBuilder sb = new StringBuilder();
            // The name heading and the IO entries are written only when at least one of the three
            // text sections is non-empty. For example, a circuit with only a purpose yields its
            // bold name, the purpose paragraph and then its IO entries.
            if (!String.IsNullOrEmpty(circuitInfo.PurposePresentation)
                || !String.IsNullOrEmpty(circuitInfo.FunctionDescriptionPresentation)
                || !String.IsNullOrEmpty(circuitInfo.SpecificationPresentation))
            {
                sb.AppendFormat("<p><b>{0}</b></p>", circuitInfo.NamePresentation);

                if (!String.IsNullOrEmpty(circuitInfo.PurposePresentation))
                {
                    sb.AppendFormat("<p>{0}</p>", circuitInfo.PurposePresentation);
                }
                if (!String.IsNullOrEmpty(circuitInfo.FunctionDescriptionPresentation))
                {
                    sb.AppendFormat("<p>{0}</p>", circuitInfo.FunctionDescriptionPresentation);
                }
                if (!String.IsNullOrEmpty(circuitInfo.SpecificationPresentation))
                {
                    sb.AppendFormat("<p>{0}</p>", circuitInfo.SpecificationPresentation);
                }
                // Each IO entry adds a bold name paragraph and then a description paragraph, in
                // the order of the dictionary's Values; a description is not checked for being
                // empty.
                foreach (NameAndDescription nameDescription in circuitInfo.IONameAndDescriptions.Values)
                {
                    sb.AppendFormat("<p><b>{0}</b></p>", nameDescription.NamePresentation);
                    sb.AppendFormat("<p>{0}</p>", nameDescription.Description);
                }
                Description.TryParseHTML(sb.ToString(), false);
            }
            else
            {
                // An empty string clears the previously shown description.
                Description.TryParseHTML(String.Empty, false);
            }
        }

        #region IView Members

        public void Initialize(IModelWrapper wrapper)
        {
            this._wrapper = wrapper as CircuitDescModelWrapper;
        }

        public void ModelLoaded()
        {
            // Events raised before the model is loaded are not received.
            SubscribeForExternalEvents();
        }

        public void ViewClosing()
        {
            UnsubscribeForExternalEvents();
        }
        #endregion

        private void CircuitSelectionChanged(object sender, GenericEventArgs<IntPtr> e)
        {
            CircuitInfo circuitInfo = _wrapper.CircuitSelectionChanged(sender, e);
            ShowCircuitInfo(circuitInfo);
        }

        private void PrintCircuitInfo(object sender, GenericEventArgs<String> e)
        {
            //Action performed only for CircuitDiagramViewer
            if (e.Value == "_CircuitDiagramViewer")
            {
                _wrapper.PrintCircuitDescription();
            }
        }
    }
}
