/*
 * Declares four routed commands owned by GuidedMethodCommands; invoking one routes it up the
 * element tree until a CommandBinding for that command handles it, so each needs a binding above
 * its source to have any effect.
 */
using System.Windows.Input;

namespace Ixrano.Sdp.GuidedMethod.UI
{
    public static class GuidedMethodCommands
    {
        public static readonly RoutedCommand ActivateIO = new RoutedCommand("ActivateIO", typeof(GuidedMethodCommands));
        public static readonly RoutedCommand MonitorIO = new RoutedCommand("MonitorIO", typeof(GuidedMethodCommands));
        public static readonly RoutedCommand ActivateSpecificService = new RoutedCommand("ActivateSpecificService", typeof(GuidedMethodCommands));
        public static readonly RoutedCommand ActivateControlIO = new RoutedCommand("ActivateControlIO", typeof(GuidedMethodCommands));
    }
}
