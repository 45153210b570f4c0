/*
 * Connects the partial ufDTCModelWrapper to six named selection events on the EventManager and
 * passes DTC list selections on to other events. The subscribe and unsubscribe methods use the
 * same event names, argument types and handlers, so each pair must stay in step for removal to
 * find the handler added earlier. Of the handlers shown, only the DTC list handler does any work.
 * It publishes the selected pointers as ECU.ShowUfDTCList and then requests a sort through
 * User.SortDTCList. Dispose removes the subscriptions before the base class disposes.
 */
using System;
using System.Collections.Generic;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.UserFramework.User;


namespace Ixrano.Sdp.UserFunction.User
{
    public partial class ufDTCModelWrapper : ModelWrapper
    {
        /// <summary>
        /// List selections carry a List&lt;IntPtr&gt; and single selections carry an IntPtr, and
        /// each line here must match its counterpart in UnsubscribeForExternalEvents.
        /// </summary>
        private void SubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<List<IntPtr>>>("Product.UserFunction.UserFunctionListSelectionChanged").Activated += new EventHandler<GenericEventArgs<List<IntPtr>>>(OnUserFunctionListSelectionChanged);
            EventManager.Event<GenericEventArgs<List<IntPtr>>>("Product.UserFunction.DTCListSelectionChanged").Activated += new EventHandler<GenericEventArgs<List<IntPtr>>>(OnDTCListSelectionChanged);
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.UserFunction.ProductSelectionChanged").Activated += new EventHandler<GenericEventArgs<IntPtr>>(OnProductSelectionChanged);
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.UserFunction.UserFunctionCategorySelectionChanged").Activated += new EventHandler<GenericEventArgs<IntPtr>>(OnUserFunctionCategorySelectionChanged);
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.UserFunction.UserFunctionSelectionChanged").Activated += new EventHandler<GenericEventArgs<IntPtr>>(OnUserFunctionSelectionChanged);
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.UserFunction.UseCaseSelectionChanged").Activated += new EventHandler<GenericEventArgs<IntPtr>>(OnUseCaseSelectionChanged);

        }

        /// <summary>
        /// Removal works because a new delegate to the same instance method compares equal to the
        /// one added earlier, so the name, argument type and handler on each line must mirror the
        /// subscribe list exactly.
        /// </summary>
        private void UnsubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<List<IntPtr>>>("Product.UserFunction.UserFunctionListSelectionChanged").Activated -= new EventHandler<GenericEventArgs<List<IntPtr>>>(OnUserFunctionListSelectionChanged);
            EventManager.Event<GenericEventArgs<List<IntPtr>>>("Product.UserFunction.DTCListSelectionChanged").Activated -= new EventHandler<GenericEventArgs<List<IntPtr>>>(OnDTCListSelectionChanged);
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.UserFunction.ProductSelectionChanged").Activated -= new EventHandler<GenericEventArgs<IntPtr>>(OnProductSelectionChanged);
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.UserFunction.UserFunctionCategorySelectionChanged").Activated -= new EventHandler<GenericEventArgs<IntPtr>>(OnUserFunctionCategorySelectionChanged);
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.UserFunction.UserFunctionSelectionChanged").Activated -= new EventHandler<GenericEventArgs<IntPtr>>(OnUserFunctionSelectionChanged);
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.UserFunction.UseCaseSelectionChanged").Activated -= new EventHandler<GenericEventArgs<IntPtr>>(OnUseCaseSelectionChanged);

        }

        /// <summary>
        /// User function list selections are received here but cause no action.
        /// </summary>
        public void OnUserFunctionListSelectionChanged(object sender, GenericEventArgs<List<IntPtr>> e)
        {
        }

        /// <summary>
        /// Trigger for showing the DTCs related to the selected UF
        /// </summary>
        public void OnDTCListSelectionChanged(object sender, GenericEventArgs<List<IntPtr>> e)
        {
            // The pointer list from the incoming event is passed unchanged into the show request
            // below.
            List<IntPtr> lstDataPtrs = e.Value;
            // Trigger for showing the DTCs related to the selected UF
            EventManager.Invoke("ECU.ShowUfDTCList", this, new GenericEventArgs<List<IntPtr>>(lstDataPtrs));
            // The sort request is sent after the show request, and its argument is a new bare
            // object with no data.
            EventManager.Invoke("User.SortDTCList", this, new GenericEventArgs<object>(new object()));
        }

        /// <summary>
        /// A single user function selection causes no action here.
        /// </summary>
        public void OnUserFunctionSelectionChanged(object sender, GenericEventArgs<IntPtr> e)
        {
        }

        /// <summary>
        /// A use case selection causes no action here.
        /// </summary>
        public void OnUseCaseSelectionChanged(object sender, GenericEventArgs<IntPtr> e)
        {
        }

        /// <summary>
        /// When dispose is true, subscriptions are removed first, and the finally block makes sure
        /// base disposal still runs if unsubscribing throws. When dispose is false, only the base
        /// class runs and the event subscriptions are left as they are.
        /// </summary>
        protected override void Dispose(bool dispose)
        {
            if (dispose)
            {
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
