/*
 * Enables the "MainMenuViewSearchDTCVehicle" menu item only while a job is running. It does this
 * by following the "Job.JobTypeStarted" and "Job.JobTypeEnded" broker events, which flip both the
 * menu item and a static flag. Initialized attaches the menu click and both job handlers, and
 * ViewClosing detaches them all and disables the item.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using Ixrano.Sdp.UserFramework.User;
using Ixrano.Sdp.EventBroker;

using evtBroker = Ixrano.Sdp.EventBroker;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;

using EventArgs = System.EventArgs;

namespace Ixrano.Sdp.ECU.User
{
    public partial class ECUSearchDTCVehicleModelWrapper : ModelWrapper
    {
        #region Private fields

        private Dictionary<string, List<string>> _ecuDictionary;

        private List<EcuPointer> _ecuList;

        private unsafe ufw.IWorkspace* _window;

        /// <summary>
        /// Static, so every instance and IsMenuEnabled share one value. It is set only by the job
        /// handlers or by the property setter.
        /// </summary>
        private static bool _menuEnabled = false;

        #endregion


        #region Public method and properties

        public Dictionary<string, List<string>> ECUDictionary
        {
            get
            {
                return _ecuDictionary;
            }
        }

        /// <value><c>true</c> if this instance is menu enabled; otherwise, <c>false</c>.</value>
        public static bool IsMenuEnabled
        {
            get { return _menuEnabled; }
            set { _menuEnabled = value; }
        }

        public void ShowDialog()
        {
        }

        #endregion

        /// <summary>
        /// Must be called before job events can reach this instance, and each call should be
        /// matched by ViewClosing.
        /// </summary>
        public void Initialized()
        {
            SubscribeForExternalEvents();
        }
        
        public override void ViewClosing()
        {
            UnsubscribeForExternalEvents();
        }

        /// <summary>
        /// The string carried by the start event is ignored. Any job start enables the menu.
        /// </summary>
        private void JobStarted(object sender, GenericEventArgs<string> e)
        {
            evtBroker::MenuEvents.MenuItems["MainMenuViewSearchDTCVehicle"].IsEnabled = true;
            _menuEnabled = true;
        }

        private void JobEnded(object sender, EventArgs e)
        {
            evtBroker::MenuEvents.MenuItems["MainMenuViewSearchDTCVehicle"].IsEnabled = false;
            _menuEnabled = false;
        }

        private void SubscribeForExternalEvents()
        {
            // Reference menu click event
            evtBroker::MenuEvents.MenuItems["MainMenuViewSearchDTCVehicle"].Clicked += new EventHandler<EventArgs>(this.MenuSearchDTCVehicleClicked);

            // Event names are string keys. Unsubscribing must use the same key and the same
            // handler method for the delegate to match.
            EventManager.Event<GenericEventArgs<string>>("Job.JobTypeStarted").Activated += new EventHandler<GenericEventArgs<string>>(JobStarted);

            EventManager.Event<EventArgs>("Job.JobTypeEnded").Activated += new EventHandler<EventArgs>(JobEnded);
        }

        private void UnsubscribeForExternalEvents()
        {
            // Reference menu click event
            evtBroker::MenuEvents.MenuItems["MainMenuViewSearchDTCVehicle"].Clicked -= new EventHandler<EventArgs>(this.MenuSearchDTCVehicleClicked);

            // Disabling the item here keeps the menu from staying clickable once this view no
            // longer handles the click.
            evtBroker::MenuEvents.MenuItems["MainMenuViewSearchDTCVehicle"].IsEnabled = false;

            EventManager.Event<GenericEventArgs<string>>("Job.JobTypeStarted").Activated -= new EventHandler<GenericEventArgs<string>>(JobStarted);

            EventManager.Event<EventArgs>("Job.JobTypeEnded").Activated -= new EventHandler<EventArgs>(JobEnded);
        }
    }
}
