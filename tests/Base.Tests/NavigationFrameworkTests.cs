/*
 * Registers screens as navigation services through the static Navigator and navigates to them with
 * a navigator marshalled from a null pointer. A successful navigation hands the target ID to the
 * screen and enters the static history.
 */
using System;
using Ixrano.Sdp.NavigationFramework;
using Xunit;

namespace Base.Tests
{
    public class NavigationFrameworkTests
    {
        /// <summary>
        /// Records the ID the navigator passes to SelectControlItem, ignoring the name.
        /// </summary>
        private class Screen : INavigationFind
        {
            public string Selected;

            public void SelectControlItem(string name, string id)
            {
                Selected = id;
            }
        }

        [Fact]
        public void NavigatesToARegisteredServiceAndNotToAnUnknownOne()
        {
            var navigator = new ManagedFactory().Marshal<INavigator>(IntPtr.Zero);
            var screen = new Screen();
            Navigator.RegisterService("circuit", screen);

            Assert.True(navigator.HasService("circuit"));
            Assert.True(navigator.NavigateTo(new Navigation { ServiceName = "circuit", ID = "C12", Navigator = navigator }));
            Assert.Equal("C12", screen.Selected);
            Assert.False(navigator.HasService("wiring"));
            Assert.False(navigator.NavigateTo(new Navigation { ServiceName = "wiring", ID = "W1", Navigator = navigator }));
        }

        [Fact]
        public void GoingBackReturnsTheNavigationBeforeTheCurrentOne()
        {
            var navigator = new ManagedFactory().Marshal<INavigator>(IntPtr.Zero);
            Navigator.RegisterService("diagram", new Screen());
            var first = new Navigation { ServiceName = "diagram", ID = "1", Navigator = navigator };
            navigator.NavigateTo(first);
            navigator.NavigateTo(new Navigation { ServiceName = "diagram", ID = "2", Navigator = navigator });

            Assert.True(NavigationUtility.HasNavigationHistory);
            // After navigating to 1 and then to 2, the next history entry is the very object for
            // 1.
            Assert.Same(first, NavigationUtility.NextNavigationHistory());
        }
    }
}
