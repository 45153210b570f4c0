/*
 * Serializable, read-only pair of a configured name and a serial number for a favorite VCI.
 */
using System;
using Ixrano.Sdp.Scomm.Hardware.Facade.Resource;

namespace Ixrano.Sdp.Scomm.Resource
{
	[Serializable]
	sealed class FavoriteVciData : IFavoriteVciData
	{
		private readonly string _configuredName;
		private readonly string _serialNumber;

		public FavoriteVciData(string confName, string sNr)
		{
			_configuredName = confName;
			_serialNumber = sNr;
		}

		public string ConfiguredName
		{
			get { return _configuredName; }
		}

		public string SerialNumber
		{
			get { return _serialNumber; }
		}

		public override bool Equals(object obj)
		{
			// Any IFavoriteVciData with an equal name and serial number counts as equal, whatever
			// its concrete type; null or any other type gives false.
			IFavoriteVciData favorite = obj as IFavoriteVciData;
			if (favorite == null)
				return false;
			return favorite.ConfiguredName.Equals(ConfiguredName) && favorite.SerialNumber.Equals(SerialNumber);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
