/*
 * Tests that ufDTCModelWrapper relays user-function DTC events through EventManager's named
 * events. A DTC list selection goes to ECU.ShowUfDTCList and is followed by User.SortDTCList. A
 * product selection empties the shown list. After Dispose nothing is relayed. The handlers are
 * attached before the wrapper is made and removed in finally, so they do not stay on the named
 * events after the test.
 */
using System;
using System.Collections.Generic;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.UserFunction.User;
using Xunit;

namespace UserFunction.Tests
{
    public class DtcRelayTests
    {
        /// <summary>
        /// The DTCs of a selected user function go to the ECU DTC list, which is then sorted;
        /// a product selection empties the list; after Dispose nothing is relayed.
        /// </summary>
        [Fact]
        public void UserFunctionDtcSelectionIsRelayedToTheEcuDtcList()
        {
            List<string> seen = new List<string>();
            List<IntPtr> shown = null;
            // Records the order of calls and keeps the list handed to the show event.
            EventHandler<GenericEventArgs<List<IntPtr>>> onShow = (s, e) => { seen.Add("show"); shown = e.Value; };
            EventHandler<GenericEventArgs<object>> onSort = (s, e) => seen.Add("sort");
            EventManager.Event<GenericEventArgs<List<IntPtr>>>("ECU.ShowUfDTCList").Activated += onShow;
            EventManager.Event<GenericEventArgs<object>>("User.SortDTCList").Activated += onSort;
            try
            {
                ufDTCModelWrapper wrapper = new ufDTCModelWrapper();
                List<IntPtr> dtcs = new List<IntPtr> { new IntPtr(4), new IntPtr(8) };
                EventManager.Invoke("Product.UserFunction.DTCListSelectionChanged", this, new GenericEventArgs<List<IntPtr>>(dtcs));
                // Show must come before sort.
                Assert.Equal(new[] { "show", "sort" }, seen);
                // The wrapper passes on the very list it was given, not a copy.
                Assert.Same(dtcs, shown);

                EventManager.Invoke("Product.UserFunction.ProductSelectionChanged", this, new GenericEventArgs<IntPtr>(new IntPtr(12)));
                // The list received earlier is emptied in place; no new list is sent.
                Assert.Empty(shown);

                wrapper.Dispose();
                seen.Clear();
                EventManager.Invoke("Product.UserFunction.DTCListSelectionChanged", this, new GenericEventArgs<List<IntPtr>>(dtcs));
                // The wrapper's subscription ends with Dispose, so the same selection now reaches
                // neither handler.
                Assert.Empty(seen);
            }
            finally
            {
                EventManager.Event<GenericEventArgs<List<IntPtr>>>("ECU.ShowUfDTCList").Activated -= onShow;
                EventManager.Event<GenericEventArgs<object>>("User.SortDTCList").Activated -= onSort;
            }
        }
    }
}
