using Ixrano.Sdp.Scomm.Enterprise;
using Ixrano.Sdp.Scomm.Hardware.Facade;
using Ixrano.Sdp.Scomm.Hardware.Facade.Resource;
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Scomm.Hardware.Enterprise
{
    /// <summary>
    /// Represents the internal implementation if IVCIConnectionChecker.
    /// </summary>
    internal class VCIConnectionChecker : IVCIConnectionChecker
    {
        #region Implementations of IVCIConnectionChecker

        /// <summary>
        /// Checks if a Vci at least is physically connected to the PC.
        /// </summary>
        /// <returns>Value true if specific connection to Vci is accessible.</returns>
        public bool IsVCIConnectedToPC()
        {
            // With no product loaded, no VCI can be reachable.
            IcsProduct product = Ixrano.Sdp.Scomm.Enterprise.Manager.Instance.ScommProductHandler.Product;
            if (product == null)
                return false;

            IVCIHandler vciHandler = HwManager.Instance.GetVCIHandler();

            bool isConnectedToCan = product.ConnectedToCan();
            bool result = false;
            try
            {
                if (vciHandler.IsIxranoVCI())
                {
                    // Only remote VCIs need a ping; local and other connection types count as
                    // connected at once.
                    if (vciHandler.GetConnectionType() != ConnectionType.Remote)
                        return true;
                    
                    //Connected to Can is needed to be able to Ping the vci.
                    if (!isConnectedToCan)
                    {
                        // A nonzero return means the CAN connection could not be made, so the VCI
                        // is reported as unreachable.
                        int retVal = product.ConnectToCan();
                        if (retVal != 0)
                            return false;
                    }
                    // A failed ping is expected to throw; the catch below then turns that into
                    // false.
                    vciHandler.PingVCI(500);
                    result = true;
                }
            }
            catch (System.Exception)
            {
                result = false;
            }


            // The CAN connection is dropped again only if this method opened it, so a connection
            // the caller already had stays open.
            if (!isConnectedToCan)
                product.DisconnectFromCan();

            return result;
        }
        #endregion
    }
}
