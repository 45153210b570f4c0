using System.Collections.ObjectModel;
using System.ComponentModel;
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Product.Facade
{
    /// <summary>
    /// Local rebuild properties and reconfiguration; changes are raised through PropertyChanged.
    /// </summary>
    public interface IReconfigServices : INotifyPropertyChanged
    {
        /// <summary>
        /// Read all avaliable reconfig properties in the specified product instance
        /// Requires properties and shared data to be read before performing reconfig
        /// </summary>
        /// <param name="completedHandler">Async handler for completed notification</param>
        /// <param name="progressHandler">Async handler for progress notification</param>
        /// <returns>True if successful</returns>
        bool ReadAllLocalRebuildProperties(RunWorkerCompletedEventHandler completedHandler, ProgressChangedEventHandler progressHandler);

        /// <summary>
        /// Collection of local rebuild properties in the product instance
        /// </summary>
        ObservableCollection<ILocalRebuildProperty> LocalRebuildProperties { get; }

        /// <summary>
        /// Perform a local or offsite recondfiguration from a specified chosen
        /// property setting. This interface hides all details exluding notification
        /// </summary>
        /// <param name="prop"></param>
        /// <param name="completedHandler"></param>
        /// <param name="progressHandler"></param>
        void PerformReconfiguration(ILocalRebuildProperty prop, RunWorkerCompletedEventHandler completedHandler, ProgressChangedEventHandler progressHandler);

        /// <summary>
        /// Current output Sops to be written to SDP, including updated manufactured part numbers.
        /// Only applicable to local reconfig.
        /// </summary>
        IcsSops EvaluatedSops { get; set; }
    }
}
