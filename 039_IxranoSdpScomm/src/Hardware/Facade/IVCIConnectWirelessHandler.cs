/*
 * Manages wireless network VCIs: it discovers them along with favorites, stores and removes them,
 * sets passwords, connects and disconnects, and persists window settings. Most operations return
 * an int status, and GetResultType turns an HwException into a ResultType.
 */
using Ixrano.Sdp.Scomm.Hardware.Enterprise;
using Ixrano.Sdp.Scomm.Hardware.Enterprise.Utils;
using System.Collections.Generic;

namespace Ixrano.Sdp.Scomm.Hardware.Facade
{
    /// <summary>
    /// Completion callback for the Async methods. Its result is an untyped object, so each receiver
    /// must cast it to whatever its task produces.
    /// </summary>
    public delegate void TaskCompletedDelegate(object result);
    public interface IVCIConnectWirelessHandler
    {
        bool IsConnected { get; set; }

        INetworkVci ConnectedTo { get; set; }

        ResultType GetResultType(HwException he);

        int StoreFavoriteNetworkVci(INetworkVci nVci);

        int StoreWindowSettings(IConnectWindowSettings settings);

        int GetWindowSettings(out IConnectWindowSettings settings);

        void DiscoverNetworkVcisPlusFavoritesAsync(TaskCompletedDelegate t);

        int DiscoverNetworkVcisPlusFavorites(out List<INetworkVci> netList);

        int ClearStoredNetworkVcis();

        int SetConnectToNetworkVci(INetworkVci nVci);

        void TryConnectToNetworkVciAsync(INetworkVci i, TaskCompletedDelegate t);

        /// <summary>
        /// Both timing arguments are uint, so neither can be negative.
        /// </summary>
        int TryConnectToNetworkVci(INetworkVci nVci, uint timeout, uint pollIntervalTime);

        int DisconnectFromNetworkVci(INetworkVci nVci);

        int DisconnectNetworkVcis();

        int SetNetworkVCIConnectionPassword(INetworkVci nVci, string password);

        /// <summary>
        /// isConnected is passed by ref, so the caller must assign it before the call.
        /// </summary>
        int CheckConnectionToNetworkVCI(INetworkVci nVci, ref bool isConnected);

        int GetStoredNetworkVCIs(out List<INetworkVci> netList);

        int StoreNetworkVCI(INetworkVci nVci);

        int RemoveStoredNetworkVCI(INetworkVci nVci);
    }
}
