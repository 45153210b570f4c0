/*
 * A Grid that declares a bubbling routed event, NewMessage; callers raise it through
 * TriggerNewMessageEvent so handlers on this element or its ancestors run.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ixrano.Sdp.Application.UI
{
    public class MessageBubble : Grid
    {
        public MessageBubble() : base() { }

        /// <summary>
        /// Bubbling routing passes the event from this element up through its parent elements.
        /// </summary>
        public static readonly RoutedEvent NewMessageEvent = 
        	EventManager.RegisterRoutedEvent("NewMessage", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(MessageBubble));
        
        public event RoutedEventHandler NewMessage {
            add { AddHandler(NewMessageEvent, value); }
            remove { RemoveHandler(NewMessageEvent, value); }
        }
        
        public void TriggerNewMessageEvent() {
            RoutedEventArgs args = new RoutedEventArgs(NewMessageEvent);
            base.RaiseEvent(args);
        }
    }
}
