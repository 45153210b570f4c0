/*
 * Declares one shared routed command, CompositeButton, which views can bind to and handle.
 */
namespace Ixrano.Sdp.ECU.UI
{
    using System.Windows.Input;

    public static class PropertyCommands
    {
        #region Properties

        public static readonly RoutedCommand CompositeButton = new RoutedCommand("CompositeButton", typeof(PropertyCommands));

        #endregion
    }
}
