using System;
using System.Collections.Generic;

namespace Ixrano.Sdp.NavigationFramework
{
    /// <summary>
    /// The navigations done so far, newest last, for going back.
    /// </summary>
    public static class NavigationUtility
    {
        private static readonly List<INavigation> _history = new List<INavigation>();

        /// <summary>
        /// True when there is a navigation before the current one.
        /// </summary>
        public static bool HasNavigationHistory
        {
            get
            {
                lock (_history)
                {
                    return _history.Count > 1;
                }
            }
        }

        /// <summary>
        /// Leaves the current navigation and returns the one before it, which navigating to adds
        /// again as current; null when there is none.
        /// </summary>
        public static INavigation NextNavigationHistory()
        {
            lock (_history)
            {
                if (_history.Count < 2)
                {
                    return null;
                }
                INavigation previous = _history[_history.Count - 2];
                _history.RemoveRange(_history.Count - 2, 2);
                return previous;
            }
        }

        internal static void AddNavigationHistory(INavigation navigation)
        {
            lock (_history)
            {
                _history.Add(navigation);
            }
        }
    }
}
