/*
 * Checks two paths through the event broker: an event found by name hands Invoke's sender and
 * value to its subscriber, and setting a menu item's IsEnabled raises both a static broadcast and
 * the item's own event.
 */
using System;
using Ixrano.Sdp.EventBroker;
using Xunit;

namespace Base.Tests
{
    public class EventBrokerTests
    {
        [Fact]
        public void EventInvokedByNameReachesItsSubscriber()
        {
            string received = null;
            object from = null;
            EventManager.Event<GenericEventArgs<string>>("Test.TypeChanged").Activated += (s, e) => { from = s; received = e.Value; };

            EventManager.Invoke("Test.TypeChanged", this, new GenericEventArgs<string>("FH16"));
            // Invoking a name that has no subscriber must pass without throwing.
            EventManager.Invoke("Test.NobodyListens", new EventArgs());

            Assert.Same(this, from);
            Assert.Equal("FH16", received);
        }

        [Fact]
        public void MenuItemIsEnabledIsBroadcastToTheMainWindowAndLocalSubscribers()
        {
            var handler = MenuEvents.MenuItems["MainMenuLocateVCI"];
            IsEnabledChangedEventArgs broadcast = null;
            bool localSeen = false;
            EventHandler<IsEnabledChangedEventArgs> listener = (s, e) => broadcast = e;
            MenuEvents.MenuItemIsEnabledChanged += listener;
            // The local handler reads handler.IsEnabled, so localSeen becomes true only if the
            // value is stored before the event fires.
            handler.IsEnabledChanged += (s, e) => localSeen = handler.IsEnabled;

            handler.IsEnabled = true;
            // The static event outlives this test, so the listener is removed before any assert
            // can fail.
            MenuEvents.MenuItemIsEnabledChanged -= listener;

            Assert.Equal("MainMenuLocateVCI", broadcast.Name);
            Assert.True(broadcast.IsEnabled);
            Assert.True(localSeen);
        }
    }
}
