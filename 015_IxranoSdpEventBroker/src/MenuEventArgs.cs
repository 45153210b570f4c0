/*
 * Argument types for menu item state changes. Each carries the new visibility, enabled or checked
 * state, together with the name of the menu item it applies to.
 */
using System;
using System.Windows;

namespace Ixrano.Sdp.EventBroker
{
    /// <summary>
    /// The state and the name are set only through the constructor, so they cannot change after the
    /// event is raised.
    /// </summary>
    public class VisibilityChangedEventArgs : EventArgs
    {
        public VisibilityChangedEventArgs(Visibility visibility, string name)
        {
            Visibility = visibility;
            Name = name;
        }

        public Visibility Visibility { get; private set; }

        public string Name { get; private set; }
    }

    public class IsEnabledChangedEventArgs : EventArgs
    {
        public IsEnabledChangedEventArgs(bool isEnabled, string name)
        {
            IsEnabled = isEnabled;
            Name = name;
        }

        public bool IsEnabled { get; private set; }

        public string Name { get; private set; }
    }

    public class IsCheckedChangedEventArgs : EventArgs
    {
        public IsCheckedChangedEventArgs(bool isChecked, string name)
        {
            IsChecked = isChecked;
            Name = name;
        }

        public bool IsChecked { get; private set; }

        public string Name { get; private set; }
    }
}
