/*
 * Saves and loads favorite VCI data and window settings, each returning an int status. Loads
 * return results through out parameters, which every implementation must assign before returning.
 */
using System.Collections.Generic;

namespace Ixrano.Sdp.Scomm.Hardware.Facade.Resource
{
    public interface IConnectWirelessResourceHandler
    {
        int SaveFavoritesData(List<IFavoriteVciData> favoritesVciList);

        int LoadFavoritesData(out List<IFavoriteVciData> favoritesVciList);

        int SaveWindowSpecificSettings(IConnectWirelessWindowSettings windowSettings);

        int LoadWindowSpecificSettings(out IConnectWirelessWindowSettings windowSettings);
    }
}
