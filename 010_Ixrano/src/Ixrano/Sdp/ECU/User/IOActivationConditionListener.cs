/*
 * Re-raises condition state changes through ActivationConditionStateChanged with this listener as
 * the sender. Uninitialize is called on both explicit disposal and finalization, but the managed
 * listener handle is disposed only on the explicit path.
 */
using System;
using ScConditionFramework;
using Ixrano.Sdp.Ecu.Facade;

namespace Ixrano.Sdp.ECU.User
{
    public partial class IOActivationConditionListener : IIOActivationConditionListener, IDisposable
    {
        private unsafe ICondition* _activationForbiddenCondition;
        private readonly msclr.ListenerHandle _listener;
        private unsafe ISubscriptionHandler* _subscriptionHandler;

        public virtual event EventHandler<ConditionStateChangedEventArgs> ActivationConditionStateChanged;

        ~IOActivationConditionListener()
        {
            Uninitialize();
        }

        protected virtual void OnActivationConditionStateChanged(object sender, ConditionStateChangedEventArgs e)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot leave a null delegate to invoke.
            EventHandler<ConditionStateChangedEventArgs> handler = ActivationConditionStateChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        private void ConditionChanged(object sender, ConditionStateChangedEventArgs e)
        {
            // Subscribers receive this listener as sender, not the original condition source.
            OnActivationConditionStateChanged(this, e);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Uninitialize();
                }
                finally
                {
                    // The finally block disposes the listener handle even if Uninitialize throws.
                    _listener.Dispose();
                }
            }
            else
            {
                Uninitialize();
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            // This stops the finalizer from calling Uninitialize again after an explicit Dispose.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
