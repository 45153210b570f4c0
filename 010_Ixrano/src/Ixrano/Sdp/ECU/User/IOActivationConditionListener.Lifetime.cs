/*
 * Ties the native condition that forbids IO activation to ConditionChanged. The constructor gets
 * the condition from the subscription handler and listens to it through a listener handle.
 * Uninitialize undoes these steps in reverse order.
 */
using System;

namespace Ixrano.Sdp.ECU.User
{
    public partial class IOActivationConditionListener
    {
        /// <summary>
        /// Listens to the condition that forbids IO activation.
        /// </summary>
        public unsafe IOActivationConditionListener()
        {
            _subscriptionHandler = Module1.GetSubscriptionHandler();
            _activationForbiddenCondition = Module1.GetActivationForbiddenCondition(_subscriptionHandler);
            _listener = new msclr.ListenerHandle();
            _listener.reset(new ConditionListener(_activationForbiddenCondition, _subscriptionHandler));
            _listener.op_MemberSelection().ConditionStateChanged += ConditionChanged;
        }

        private unsafe void Uninitialize()
        {
            // Uninitialize sets the condition to null when it finishes, so a second call does
            // nothing.
            if (_activationForbiddenCondition != null)
            {
                // The handler is unhooked while the handle still holds the listener, because reset
                // drops it.
                _listener.op_MemberSelection().ConditionStateChanged -= ConditionChanged;
                _listener.reset();
                Module1.ReleaseCondition(_subscriptionHandler, _activationForbiddenCondition);
                _activationForbiddenCondition = null;
            }
        }
    }
}
