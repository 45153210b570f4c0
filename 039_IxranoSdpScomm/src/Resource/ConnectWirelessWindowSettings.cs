/*
 * Serializable pair of boolean settings exposed through IConnectWirelessWindowSettings; it holds
 * values only.
 */
using System;
using Ixrano.Sdp.Scomm.Hardware.Facade.Resource;

namespace Ixrano.Sdp.Scomm.Resource
{
	[Serializable()]
	sealed class ConnectWirelessWindowSettings : IConnectWirelessWindowSettings
	{
		public bool ShowOnlyFavorites { get; set; }
		public bool ShowUsedVcisToo { get; set; }
	}
}
