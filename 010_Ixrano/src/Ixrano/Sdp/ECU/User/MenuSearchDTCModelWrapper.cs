/*
 * Routes the two DTC search menu items, vehicle and plain, to click handlers on this wrapper.
 * ViewClosing detaches nothing, so callers must pair RegisterMenuEvents with UnregisterMenuEvents
 * themselves.
 */
using System;

using ufw = Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.ECU.User
{
    public partial class MenuSearchDTCModelWrapper : ufw::ModelWrapper
    {
        public override void ViewClosing()
        {
        }

        public void RegisterMenuEvents()
        {
            // Refernce the Menu events
            EventBroker.MenuEvents.MenuItems["MainMenuViewSearchDTCVehicle"].Clicked += new EventHandler<EventArgs>(this.SearchVehicleDTCClicked);
            EventBroker.MenuEvents.MenuItems["MainMenuViewSearchDTC"].Clicked += new EventHandler<EventArgs>(this.SearchDTCClicked);
        }

        /// <summary>
        /// Removal needs the same instance and method as registration, because the delegates are
        /// matched by target and method.
        /// </summary>
        public void UnregisterMenuEvents()
        {
            // Refernce the Menu events
            EventBroker.MenuEvents.MenuItems["MainMenuViewSearchDTCVehicle"].Clicked -= new EventHandler<EventArgs>(this.SearchVehicleDTCClicked);
            EventBroker.MenuEvents.MenuItems["MainMenuViewSearchDTC"].Clicked -= new EventHandler<EventArgs>(this.SearchDTCClicked);
        }

        private void SearchDTCClicked(object sender, EventArgs e)
        {
        }
    }
}
