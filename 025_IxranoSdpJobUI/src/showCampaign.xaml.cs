namespace Ixrano.Sdp.Job.UI
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.SDP3Extensions;
    using Ixrano.Sdp.Job.User;
    using Ixrano.Sdp.UserFramework;
    using Ixrano.Sdp.EventBroker;

    /// <summary>
    /// Interaction logic for showCampaign.xaml
    /// </summary>
    public partial class showCampaign : UserControl, IView
    {
        #region PrivateMembers

        /// <summary>
        /// Campaign job model object instance
        /// </summary>
        private CampaignJobModelWrapper _wrapper;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ShowCampaign class.
        /// </summary>
        public showCampaign()
        {
            this.InitializeComponent();
        }

        #endregion

        #region PublicProperty

        /// <summary>
        /// Gets the view model of ShowCampaign instance.
        /// </summary>
        public CampaignJobModelWrapper Wrapper
        {
            get
            {
                return this._wrapper;
            }
        }

        /// <summary>
        /// Initializes ShowCampaign with an instance of model wrapper class
        /// </summary>
        /// <param name="wrapper">Instance of Show Campaign model wrapper</param>
        public void Initialize(IModelWrapper wrapper)
        {
            // A wrapper of any other type becomes null here and is rejected below, so the view
            // only runs with a CampaignJobModelWrapper.
            this._wrapper = wrapper as CampaignJobModelWrapper;

            if (this._wrapper == null)
            {
                throw new ArgumentNullException("CampaignJobModelWrapper is null");
            }

            // Subscription happens only after the wrapper check passes, so a rejected wrapper
            // leaves no handler attached.
            SubscribeForInternalEvents();
        }

        /// <summary>
        /// Called when the model has been loaded
        /// </summary>
        public void ModelLoaded()
        {
           
        }

        /// <summary>
        /// Unsubscribe all events
        /// </summary>
        public void ViewClosing()
        {
            this.UnsubscribeForInternalEvents();
        }

        /// <summary>
        /// Subscribes for all UI events
        /// </summary>
        private void SubscribeForInternalEvents()
        {
            // StepDescriptionChanged is static, so this handler is held by the wrapper type rather
            // than by one instance; without the matching removal in ViewClosing the view stays
            // reachable and keeps rendering after it closes.
            CampaignJobModelWrapper.StepDescriptionChanged += CampaignJobModelWrapper_StepDescriptionChanged;
        }

        /// <summary>
        /// Unsubscribes for all UI events
        /// </summary>
        private void UnsubscribeForInternalEvents()
        {
            // Must remove the same handler added in SubscribeForInternalEvents, otherwise the
            // static event keeps this view alive.
            CampaignJobModelWrapper.StepDescriptionChanged -= CampaignJobModelWrapper_StepDescriptionChanged;
        }

        /// <summary>
        /// Capmpaign No Button Clicked
        /// </summary>
        /// <param name="sender">Object which raised this event</param>
        /// <param name="e">Routed event arguments</param>
        private void CampaignNoClicked(object sender, RoutedEventArgs e)
        {
            // Relies on Initialize having run first; before that _wrapper is null.
            _wrapper.StartCampaign();
        }

        /// <summary>
        /// Handle StepDescriptionChanged event
        /// </summary>
        /// <param name="sender">Object that fired the event</param>
        /// <param name="args">Event contents</param>
        private void CampaignJobModelWrapper_StepDescriptionChanged(object sender, GenericEventArgs<string> args)
        {
            // The description arrives as HTML text and is rendered into the reader; every
            // subscribed view receives the change, whichever wrapper raised it.
            _campaignStepDescription.TryParseHTML(args.Value, false);
        }

        #endregion
    }
}
