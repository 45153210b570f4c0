/*
 * Creates model wrappers by view name through EcuPresenter. It reads the broker event's private
 * delegate to check that the server test wrapper subscribes to server selection when created and
 * unsubscribes when its view closes.
 */
using System;
using System.Linq;
using System.Reflection;
using Ixrano.Sdp.ECU.UI;
using Ixrano.Sdp.ECU.User;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.UserFramework;
using Xunit;

namespace ECUUI.Tests
{
    /// <summary>The model wrappers EcuPresenter gives the ECU views of a job screen.</summary>
    public class EcuPresenterWrapperTests
    {
        private static object[] ServerSelectionSubscribers()
        {
            BrokeredEvent<GenericEventArgs<IntPtr>> selection = EventManager.Event<GenericEventArgs<IntPtr>>("Product.ServerSelectionChanged");
            // The event's backing field is private, so reflection fetches the delegate. Its
            // targets are the subscribing objects, and a null field means no subscriber.
            Delegate handlers = (Delegate)selection.GetType().GetField("Activated", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(selection);
            return handlers == null ? new object[0] : handlers.GetInvocationList().Select(h => h.Target).ToArray();
        }

        [Fact]
        public void ServerTestWrapperFollowsTheServerSelectionUntilItsViewCloses()
        {
            IModelWrapper wrapper = EcuPresenter.CreateWrapper("_ServerTest");
            Assert.Contains(wrapper, ServerSelectionSubscribers());

            wrapper.ViewClosing();
            Assert.DoesNotContain(wrapper, ServerSelectionSubscribers());
        }

        [Fact]
        public void ReadIOWrapperComesWithItsReader()
        {
            ReadIOModelWrapper wrapper = (ReadIOModelWrapper)EcuPresenter.CreateWrapper("_showReadActivate");
            Assert.Empty(wrapper.Activatables);
            Assert.Empty(wrapper.IOServices);
        }
    }
}
