/*
 * Serves the wireless VCI functions: discovery, connect and disconnect, password, connection
 * checks and the VCI list kept by the hardware layer. It also handles favorites and window
 * settings, which are persisted through the resource handler. Each hardware call takes the global
 * hardware lock first. On a non-OK code it fetches the error info, releases the lock and throws
 * HwException with both. Discovery turns native results into NetworkVci objects, merges them with
 * stored favorites and appends favorites that were not found as inactive entries. The async
 * variants only queue a HardwareTask with the hardware manager and report through the given
 * completion delegate.
 */
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.Scomm.Hardware.Enterprise.HwInterfaces;
using Ixrano.Sdp.Scomm.Hardware.Enterprise.Utils;
using Ixrano.Sdp.Scomm.Hardware.Enterprise.VCISupervision;
using Ixrano.Sdp.Scomm.Hardware.Facade;
using Ixrano.Sdp.Scomm.Hardware.Facade.Resource;
using Ixrano.Sdp.Scomm.Resource;
using Ixrano.Sdp.ScommWrapper;
using System;
using System.Collections.Generic;

namespace Ixrano.Sdp.Scomm.Hardware.Enterprise.VCIConnectWireless
{
    /// <summary>
    /// Represents the internal implementation if IVCIConnectWirelessHandler.
    /// </summary>
    internal class VCIConnectWirelessHandler : IVCIConnectWirelessHandler
    {
        #region Implementations of IVCIConnectWirelessHandler

        /// <summary>
        /// These are plain state for callers. Nothing in this class updates IsConnected, and the
        /// constructor starts ConnectedTo as null.
        /// </summary>
        public bool IsConnected { get; set; }
        public INetworkVci ConnectedTo { get; set; }

        #endregion

        #region Public Methods
        #region Implementations of IVCIConnectWirelessHandler

        /// <summary>
        /// Creates a fresh ResultInterpreter for each call and lets it classify the exception.
        /// </summary>
        public ResultType GetResultType(HwException he)
        {
            ResultInterpreter resultInterpreter = new ResultInterpreter();
            return resultInterpreter.Interpret(he);
        }

        /// <summary>
        /// Toggles one favorite. It loads the saved list (falling back to an empty list when
        /// loading fails), removes the entry if List.Contains finds an equal FavoriteVciData,
        /// otherwise adds it, then rewrites the whole list. A null nVci saves the loaded list
        /// unchanged. Returns the save code: 0 on success, -1 on failure.
        /// </summary>
        public int StoreFavoriteNetworkVci(INetworkVci nVci)
        {
            List<IFavoriteVciData> fVcis;
            _resourceHandler.LoadFavoritesData(out fVcis);   
            if (fVcis == null)
                fVcis = new List<IFavoriteVciData>();

            IFavoriteVciData vci = null;
            if (nVci != null)
            {
                vci = new FavoriteVciData(nVci.ConfiguredName, nVci.SerialNumber);
            }
            if (vci != null)
            {
                if(fVcis.Contains(vci))
                    fVcis.Remove(vci);
                else
                    fVcis.Add(vci);
            }

            return _resourceHandler.SaveFavoritesData(fVcis);
        }

        /// <summary>
        /// Returns the loader's 0 or -1; on failure nVci is null.
        /// </summary>
        private int GetFavoriteNetworkVcis(out List<IFavoriteVciData> nVci)
        {
            return _resourceHandler.LoadFavoritesData(out nVci);
        }

        public int StoreWindowSettings(IConnectWindowSettings settings)
        {
            // Null settings return -1 without touching the file.
            int retVal = -1;
            if (settings != null)
            {
                // The values are copied into the wireless-specific settings type, because that is
                // the type the resource handler saves.
                IConnectWirelessWindowSettings tc = new ConnectWirelessWindowSettings()
                {
                    ShowOnlyFavorites = settings.ShowOnlyFavorites,
                    ShowUsedVcisToo = settings.ShowUsedVcisToo
                };
                retVal = _resourceHandler.SaveWindowSpecificSettings(tc);
            }
            return retVal;
        }

        public int GetWindowSettings(out IConnectWindowSettings settings)
        {
            // Always hands back a non-null settings object. Its fields are filled only when
            // loading returned 0 and the file held an IConnectWirelessWindowSettings; otherwise
            // the defaults come back together with the load's code.
            settings = new ConnectWindowSettings();
            IConnectWirelessWindowSettings tc;
            int retVal = _resourceHandler.LoadWindowSpecificSettings(out tc);
            if (tc != null && retVal == 0)
            {
                settings.ShowOnlyFavorites = tc.ShowOnlyFavorites;
                settings.ShowUsedVcisToo = tc.ShowUsedVcisToo;
            }
            return retVal;
        }

        private List<INetworkVci> ConvertIcsNetworkVCItoNetworkVci(IcsNetworkVCIs iVci)
        {
            List<INetworkVci> list = new List<INetworkVci>();

            // Size is read once. Entries whose lookup does not return RET_OK are skipped, so with
            // size 3 and index 1 failing, the list holds two VCIs in their original order.
            for (int i = 0, iVciSize = iVci.Size(); i < iVciSize; i++)
            {
                IcsNetworkVCI tmp;
                int retVal = iVci.GetNetworkVCI(i, out tmp);
                if (retVal == (int)RET_VALUES.RET_OK)
                {
                    INetworkVci nVci = new NetworkVci(tmp);
                    list.Add(nVci);
                }
            }
            return list;
        }

        private List<INetworkVci> MixFavoritesWithDiscoveredVcis(List<INetworkVci> tmpList)
        {
            LogHandler.Log.WriteDeveloperLogEvent("Mixing discovered network vcis with favorite network vcis.", FILENAME);
            // result is the same list object as tmpList, so the caller's list is marked and
            // extended in place.
            List<INetworkVci> result = tmpList;
            if (tmpList != null)
            {
                List<IFavoriteVciData> favoList;
                // The load code is not checked. A missing or unreadable favorites file yields
                // null, and the matching below is skipped.
                GetFavoriteNetworkVcis(out favoList);

                // Every discovered VCI is marked active, even when there are no favorites.
                foreach (INetworkVci n in result)
                {
                    n.IsActive = true;
                }

                if (favoList != null)
                {
                    IFavoriteVciData tmpItem = null;
                    foreach (INetworkVci n in tmpList)
                    {
                        n.IsActive = true;
                        // Each discovered VCI takes the first favorite with the same name and
                        // serial. That favorite is then removed, so it cannot match again and is
                        // not later added as a placeholder.
                        foreach (IFavoriteVciData fo in favoList)
                        {
                            if (n.CompareNetworkVciWithFavoriteVci(fo))
                            {
                                n.IsFavorite = true;
                                tmpItem = fo;
                                break;
                            }
                        }
                        if (tmpItem != null)
                            favoList.Remove(tmpItem);
                        tmpItem = null;
                    }

                    // The favorites left over were not seen in this discovery and are appended as
                    // inactive placeholders with no wrapped handle. Example: discovered A and B,
                    // favorites B and C: B is marked favorite and C is appended inactive, giving
                    // A, B, C.
                    foreach (IFavoriteVciData fo in favoList)
                    {
                        NetworkVci n;
                        n = new NetworkVci(null)
                        {
                            IsActive = false,
                            IsIxranoVci = true,
                            IsFavorite = true,
                            SerialNumber = fo.SerialNumber,
                            ConfiguredName = fo.ConfiguredName
                        };
                        result.Add(n);
                    }
                }
            }
            return result;
        }

        public void DiscoverNetworkVcisPlusFavoritesAsync(TaskCompletedDelegate t)
        {
            VCISupervision.HardwareTask task = new VCISupervision.HardwareTask();
            task.TaskToPeform = TaskName.DiscoverNetworkVcisPlusFavorites;
            task.TaskCompleted = t;
            HwManager.HwInfo.AddTask(task);
        }

        public void TerminateAsyncTasks(TaskCompletedDelegate t)
        {
            LogHandler.Log.WriteDeveloperLogEvent("Terminating async tasks for a specific delagate.", FILENAME);
            HwManager.HwInfo.TerminateTask(t);
        }

        public int DiscoverNetworkVcisPlusFavorites(out List<INetworkVci> netList)
        {
            // The lock is released on each of the three outcomes; on errors this happens before
            // the throw.
            HwHandler.LockHw();
            IcsNetworkVCIs iVcis;
            int retVal = _hwInterface.DiscoverNetworkVCIs(out iVcis);
            if (retVal == (int)RET_VALUES.RET_OK)
            {
                List<INetworkVci> tmpVcis = ConvertIcsNetworkVCItoNetworkVci(iVcis);
                netList = MixFavoritesWithDiscoveredVcis(tmpVcis);
            }
            else if (retVal == (int)RET_VALUES.RET_NO_DATA)
            {
                // Finding no VCIs is not an error here. An empty list comes back with RET_NO_DATA
                // and no favorite placeholders.
                netList = new List<INetworkVci>();
            }
            else
            {
                // Error info is fetched before the lock is released; the release then comes before
                // logging and throwing.
                IcsError errorInfo;
                _hwInterface.GetErrorInfo(out errorInfo);
                HwHandler.UnlockHw();
                LogHandler.Log.WriteDeveloperLogEvent("Error calling DiscoverNetworkVCIs. SCOMM ReturnCode: " + errorInfo.ErrorCode + ", " + "Message: '" + errorInfo.What + "'", FILENAME);
                throw new HwException(retVal, errorInfo);
            }
            HwHandler.UnlockHw();
            return retVal;
        }

        /// <summary>
        /// Follows the same lock, call and check sequence. It returns RET_OK or throws HwException
        /// with the native error info.
        /// </summary>
        public int ClearStoredNetworkVcis()
        {
            HwHandler.LockHw();
            int retVal = _hwInterface.ClearStoredNetworkVCIs();

            if (retVal != (int)RET_VALUES.RET_OK)
            {
                IcsError errorInfo;
                _hwInterface.GetErrorInfo(out errorInfo);
                HwHandler.UnlockHw();
                throw new HwException(retVal, errorInfo);
            }
            HwHandler.UnlockHw();
            return retVal;
        }

        public int SetConnectToNetworkVci(INetworkVci nVci)
        {
            // A null VCI fails with code -1 and no error info, before the lock is taken.
            if (nVci == null)
                throw new HwException(-1, null);

            HwHandler.LockHw();
            // The hardware interface acts on the native handle, not on the copied properties.
            int retVal = _hwInterface.SetConnectToNetworkVCI(nVci.GetWrappedObject);

                if (retVal != (int)RET_VALUES.RET_OK)
                {
                    IcsError errorInfo;
                    _hwInterface.GetErrorInfo(out errorInfo);
                    HwHandler.UnlockHw();
                    throw new HwException(retVal, errorInfo);
                }
            HwHandler.UnlockHw();
            return retVal;
        }

        public int DisconnectFromNetworkVci(INetworkVci nVci)
        {
            if (nVci == null)
                throw new HwException(-1, null);

            HwHandler.LockHw();
            int retVal = _hwInterface.DisconnectFromNetworkVCI(nVci.GetWrappedObject);

            if (retVal != (int)RET_VALUES.RET_OK)
            {
                IcsError errorInfo;
                _hwInterface.GetErrorInfo(out errorInfo);
                HwHandler.UnlockHw();
                throw new HwException(retVal, errorInfo);
            }
            HwHandler.UnlockHw();
            return retVal;
        }

        /// <summary>
        /// The connection state comes back through connectionUp, which is passed by ref to the
        /// hardware interface. The return value reports only the outcome of the call.
        /// </summary>
        public int CheckConnectionToNetworkVCI(INetworkVci nVci, ref bool connectionUp)
        {
            if (nVci == null)
                throw new HwException(-1, null);

            HwHandler.LockHw();
            int retVal = _hwInterface.CheckConnectionToNetworkVCI(nVci.GetWrappedObject, ref connectionUp);

            if (retVal != (int)RET_VALUES.RET_OK)
            {
                IcsError errorInfo;
                _hwInterface.GetErrorInfo(out errorInfo);
                HwHandler.UnlockHw();
                throw new HwException(retVal, errorInfo);
            }
            HwHandler.UnlockHw();
            return retVal;
        }

        public int SetNetworkVCIConnectionPassword(INetworkVci nVci, string password)
        {
            if (nVci == null)
                throw new HwException(-1, null);

            HwHandler.LockHw();
            int retVal = _hwInterface.SetNetworkVCIConnectionPassword(nVci.GetWrappedObject, password);

            if (retVal != (int)RET_VALUES.RET_OK)
            {
                IcsError errorInfo;
                _hwInterface.GetErrorInfo(out errorInfo);
                HwHandler.UnlockHw();
                throw new HwException(retVal, errorInfo);
            }
            HwHandler.UnlockHw();
            return retVal;
        }

        public void TryConnectToNetworkVciAsync(INetworkVci i, TaskCompletedDelegate t)
        {
            HardwareTask task = new HardwareTask()
            {
                TaskToPeform = TaskName.TryToConnectToNetworkVci,
                TaskCompleted = t
            };
            // The VCI reaches the queued task as an input parameter.
            task.InParameters.Add(i);
            HwManager.HwInfo.AddTask(task);
        }

        public int TryConnectToNetworkVci(INetworkVci nVci, uint timeout, uint pollIntervalTime)
        {
            if (nVci == null)
                throw new HwException(-1, null);

            HwHandler.LockHw();
            int retVal = _hwInterface.TryConnectToNetworkVCI(nVci.GetWrappedObject, timeout, pollIntervalTime);
            if (retVal != (int)RET_VALUES.RET_OK)
            {
                IcsError errorInfo;
                _hwInterface.GetErrorInfo(out errorInfo);
                HwHandler.UnlockHw();
                throw new HwException(retVal, errorInfo);
            }
            HwHandler.UnlockHw();
            return retVal;
        }

        /// <summary>
        /// Swallows any exception from clearing the stored VCIs and returns -1 instead, so the menu
        /// handler below never throws.
        /// </summary>
        public int DisconnectNetworkVcis()
        {
            try
            {
                return ClearStoredNetworkVcis();
            }
            catch { }

            return -1;
        }

        public int GetStoredNetworkVCIs(out List<INetworkVci> netList)
        {
            HwHandler.LockHw();
            IcsNetworkVCIs iVcis;
            int retVal = _hwInterface.GetStoredNetworkVCIs(out iVcis);

            if (retVal != (int)RET_VALUES.RET_OK)
            {
                IcsError errorInfo;
                _hwInterface.GetErrorInfo(out errorInfo);
                HwHandler.UnlockHw();
                throw new HwException(retVal, errorInfo);
            }

            // Conversion runs while the lock is still held, and failed entries are skipped as in
            // discovery.
            netList = ConvertIcsNetworkVCItoNetworkVci(iVcis);
            HwHandler.UnlockHw();
            return retVal;
        }

        public int StoreNetworkVCI(INetworkVci nVci)
        {
            if (nVci == null)
                throw new HwException(-1, null);

            HwHandler.LockHw();
            int retVal = _hwInterface.StoreNetworkVCI(nVci.GetWrappedObject);

            if (retVal != (int)RET_VALUES.RET_OK)
            {
                IcsError errorInfo;
                _hwInterface.GetErrorInfo(out errorInfo);
                HwHandler.UnlockHw();
                throw new HwException(retVal, errorInfo);
            }
            HwHandler.UnlockHw();
            return retVal;
        }

        public int RemoveStoredNetworkVCI(INetworkVci nVci)
        {
            if (nVci == null)
                throw new HwException(-1, null);

            HwHandler.LockHw();
            int retVal = _hwInterface.RemoveStoredNetworkVCI(nVci.GetWrappedObject);

            if (retVal != (int)RET_VALUES.RET_OK)
            {
                IcsError errorInfo;
                _hwInterface.GetErrorInfo(out errorInfo);
                HwHandler.UnlockHw();
                throw new HwException(retVal, errorInfo);
            }
            HwHandler.UnlockHw();
            return retVal;
        }

        /// <summary>
        /// Indicates that this module should close any active wireless connections that have been established like: .MasterConnection or TryConnectToNetworkVci(myNetworkVci...).
        /// </summary>
        private void CloseWirelessConnections(object o, EventArgs e)
        {
            // The return code is discarded.
            DisconnectNetworkVcis();
        }
        #endregion
        #endregion

        #region Private Member Variables

        private readonly IcsHardware _hwInterface;
        private const string FILENAME = "VCIConnectWirelessHandler";
        private readonly Ixrano.Sdp.Scomm.Hardware.Facade.Resource.IConnectWirelessResourceHandler _resourceHandler;

        #endregion

        #region Constructor
        public VCIConnectWirelessHandler(IcsHardware hwInterface)
        {
            LogHandler.Log.WriteDeveloperLogEvent("Creating VCIConnectWirelessHandler.", FILENAME);
            _hwInterface = hwInterface;
            ConnectedTo = null;
            // Subscribes the disconnect menu item to closing wireless connections; the finalizer
            // removes the same handler.
            MenuEvents.MenuItems["MainMenuDisconnectFromWirelessVCI"].Clicked += CloseWirelessConnections;
            // Favorites and window settings both go through this handler, obtained from
            // ResourceManager.Instance.
            _resourceHandler = Resource.ResourceManager.Instance.GetConnectWirelessResourceHandler();
        }
        ~VCIConnectWirelessHandler()
        {
            MenuEvents.MenuItems["MainMenuDisconnectFromWirelessVCI"].Clicked -= CloseWirelessConnections;
        }
        #endregion
    }
}
