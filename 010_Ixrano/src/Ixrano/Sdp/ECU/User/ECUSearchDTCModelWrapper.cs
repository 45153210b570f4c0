/*
 * Connects the DTC search view to the menu event broker and to a native ECU list request handler.
 * When a batch of completed request names arrives, each "ReadECUList" entry runs ParseECUList on
 * the stored handler. The "MainMenuViewSearchDTC" click handler is attached by
 * SubscribeForExternalEvents and detached both in ViewClosing and during disposal.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using Ixrano.Sdp.UserFramework.User;
using Ixrano.Sdp.EventBroker;

using evtBroker = Ixrano.Sdp.EventBroker;

using EventArgs = System.EventArgs;

namespace Ixrano.Sdp.ECU.User
{
    public partial class ECUSearchDTCModelWrapper : ModelWrapper
    {
        #region Private fields
        
        private Dictionary<string,List<string>> _ecuDictionary;

        private unsafe ecu.ent.ECUListRequestHandler* _ecuRequestHandler;

        private unsafe ecu.ent.ECUTypeInitHandler* _ecuInitHandler;

        private unsafe ufw.IWorkspace* _window;

        #endregion


        public unsafe void RequestPerformed(List<string> requests)
        {
            foreach (string request in requests)
            {

                // The match is exact and case-sensitive. A list holding "ReadECUList" twice parses
                // twice, and an empty list does nothing.
                if (request == "ReadECUList")
                {
                    ParseECUList(_ecuRequestHandler);
                }

            }
        }


        #region Public method and properties
        /// <value>A value of type System.Collections.Generic.IDictionary.</value>
        public IDictionary<string, List<string>> ECUDictionary
        {
            // Returns the field itself, not a copy, so callers can change the lists inside it.
            get
            {
                return _ecuDictionary;
            }
        }

       
        #endregion

        public override void ViewClosing()
        {
            // A new delegate for the same method on the same instance compares equal, so removal
            // finds the handler that was added earlier.
            evtBroker::MenuEvents.MenuItems["MainMenuViewSearchDTC"].Clicked -= new System.EventHandler<System.EventArgs>(MenuSearchDTCClicked);
        }

        private void SubscribeForExternalEvents()
        {
            evtBroker::MenuEvents.MenuItems["MainMenuViewSearchDTC"].Clicked += new System.EventHandler<System.EventArgs>(MenuSearchDTCClicked);
        }

        private void UnsubscribeForExternalEvents()
        {
            evtBroker::MenuEvents.MenuItems["MainMenuViewSearchDTC"].Clicked -= new System.EventHandler<System.EventArgs>(MenuSearchDTCClicked);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The finally block makes sure base disposal still runs if detaching the menu
                // handler throws.
                try
                {
                    UnsubscribeForExternalEvents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);   
            }
        }
    }
}
