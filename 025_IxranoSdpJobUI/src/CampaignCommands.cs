using System.Windows.Input;

namespace Ixrano.Sdp.Job.UI
{
    /// <summary>
    /// CampaignCommands contains the RoutedCommands associated with 
    /// the campaign selection.
    /// </summary>
    public static class CampaignCommands
    {
        /// <summary>
        /// Called when campaign button is activated
        /// </summary>
        public static readonly RoutedCommand CampaignButton = 
            new RoutedCommand("CampaignButton", typeof(CampaignCommands));
    }
}
