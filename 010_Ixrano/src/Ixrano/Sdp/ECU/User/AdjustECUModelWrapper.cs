/*
 * Adjustment view model that follows the product-wide server selection. It subscribes to
 * "Product.ServerSelectionChanged" on Initialized and unsubscribes on ViewClosing, storing the
 * native server pointer each event carries and then refreshing through UpdateProperties. It also
 * keeps the adjustables shown in the view, relays a continue decision to subscribers and shows
 * localized error boxes.
 */
using Ixrano.Sdp.ECU.User;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.UserFramework.UI;
using System;
using System.Collections.ObjectModel;

namespace Ixrano.Sdp.ECU.User
{
    public partial class AdjustECUModelWrapper : UserFramework.User.ModelWrapper
    {
        public void Initialized()
        {
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.ServerSelectionChanged").Activated += OnServerSelectionChanged;
        }

        /// <summary>
        /// Must pair with Initialized; without it the handler stays attached after the view closes.
        /// </summary>
        public override void ViewClosing()
        {
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.ServerSelectionChanged").Activated -= OnServerSelectionChanged;
        }

        #region private methods
        #region Logging
        unsafe lh.LogHandlerFactory* _lhf;
        unsafe lh.ILogHandler* _lh;
        #endregion

        private ObservableCollection<Adjustable> _AdjustableList = new ObservableCollection<Adjustable>();
        public ObservableCollection<Adjustable> CurrentAdjustables { get { return _AdjustableList; } }

        // Notifications to Controller
        public event System.EventHandler<Ixrano.Sdp.EventBroker.GenericEventArgs<bool>> OnContinueChange;
        /// <summary>
        /// Wraps the decision in GenericEventArgs and raises OnContinueChange only when something
        /// is subscribed.
        /// </summary>
        public void ContinueChange(bool doContinue)
        {
            GenericEventArgs<bool> e = new GenericEventArgs<bool>(doContinue);
            if (OnContinueChange != null)
                OnContinueChange(this, e);
        }
        unsafe ecu.IServer* _server;
        public unsafe ecu.IServer* Server
        {
            get { return _server; }
            set { _server = value; }
        }
        /// <summary>
        /// The event value is an IntPtr to a native ecu::IServer; it is reinterpreted as that
        /// pointer and stored before properties are refreshed.
        /// </summary>
        unsafe private void OnServerSelectionChanged(object sender, GenericEventArgs<IntPtr> e)
        {
            try
            {
                IntPtr s = e.Value;
                ecu.IServer* controller = (ecu.IServer*)s.ToPointer();
                _server = controller;
                UpdateProperties();
            }
            catch (Exception) { throw; }
        }
                
        /// <summary>
        /// Linear search by Name; returns true on the first match and false for an empty list.
        /// </summary>
        private bool Compare(string with,  ObservableCollection<Adjustable> list)
        {
            foreach (Adjustable A in list )
            {
                if (A.Name == with) return true;
            }
            return false;
        }

        private void SubscribeForExternalEvents()
        {
            // Adds the same handler as Initialized; C# events keep duplicates, so calling both
            // makes each selection change handled twice.
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.ServerSelectionChanged").Activated += OnServerSelectionChanged;
        }
        private void UnsubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.ServerSelectionChanged").Activated -= OnServerSelectionChanged;
        }

        private void ShowErrorMessage(string header, string errorSpecificMessage)
        {
            string okButtonText = GetLocalizableString("OkButtonText");
            new ExtendedMessageBox().Show(errorSpecificMessage, header, okButtonText, ExtendedMessageBoxImage.Error);
        }
        #endregion
    }
}
