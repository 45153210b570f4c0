using System;
using System.Linq;
using System.Text;
using Ixrano.Sdp.Scomm.Hardware.Facade;
using Ixrano.Sdp.Scomm.Hardware.Facade.Resource;

namespace Ixrano.Sdp.Scomm.Hardware.Enterprise.VCISupervision
{
	public struct VCIConnectionState
	{
		/// <summary>
		/// The number of hardware (channels) that are connected to the VCI.
		/// </summary>
		public short? NumberOfVCIChannels { get; set; }

		/// <summary>
		/// The channelnumber among all channels available for the VCI. 
		/// </summary>
		public short? ChannelNumber { get; set; }

		/// <summary>
		/// A string identifying the VCI 
		/// </summary>
		public string Id { get; set; }

		/// <summary>
		/// Indicates whether the PC can communicate with the VCI.
		/// </summary>
		public bool? CanCommunicateWithVCI { get; set; }

		/// <summary>
		/// Indicates whether the PC can communicate with the connected device.
		/// </summary>
		public bool? CanCommunicateWithCAN { get; set; }

		/// <summary>
		/// Configured name of the connection
		/// </summary>
		public string ConfiguredName { get; set; }

		/// <summary>
		/// The connection type 
		/// </summary>
		public ConnectionType ConnectionType { get; set; }

		/// <summary>
		/// The connection quality.
		/// </summary>
		public ulong? ChannelQuality { get; set; }

		/// <summary>
		/// Round trip time for messages.
		/// </summary>
		public ulong? RoundTripTime { get; set; }

		/// <summary>
		/// Timestamp when connection data was collected
		/// </summary>
		public DateTime Timestamp { get; set; }

		/// <summary>
		/// Checks for differences in the important attributes, not taking ChannelQuality, RoundTripTime and TimeStamp into account.
		/// </summary>
		/// <param name="obj"> A VCIConnectionState.</param>
		public bool EqualsRoughly(Object obj)
		{
			// A cast of null or of a different type throws and gives false; a null Id or
			// ConfiguredName on this instance also throws and gives false.
			try
			{
				VCIConnectionState vciConnectionState = (VCIConnectionState)obj;

				// Only identity and reachability fields are compared, so quality or timing changes
				// alone do not count as a state change.
				return NumberOfVCIChannels.Equals(vciConnectionState.NumberOfVCIChannels) &&
				ChannelNumber.Equals(vciConnectionState.ChannelNumber) &&
				Id.Equals(vciConnectionState.Id) &&
				CanCommunicateWithVCI.Equals(vciConnectionState.CanCommunicateWithVCI) &&
				CanCommunicateWithCAN.Equals(vciConnectionState.CanCommunicateWithCAN) &&
				ConfiguredName.Equals(vciConnectionState.ConfiguredName) &&
				ConnectionType.Equals(vciConnectionState.ConnectionType);
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Compares all attributes except TimeStamp.
		/// </summary>
		/// <param name="obj"> A VCIConnectionState.</param>
		public override bool Equals(Object obj)
		{
			try
			{
				VCIConnectionState vciConnectionState = (VCIConnectionState)obj;

				// Same fields as EqualsRoughly plus ChannelQuality and RoundTripTime; Timestamp is
				// ignored.
				return NumberOfVCIChannels.Equals(vciConnectionState.NumberOfVCIChannels) &&
				ChannelNumber.Equals(vciConnectionState.ChannelNumber) &&
				Id.Equals(vciConnectionState.Id) &&
				CanCommunicateWithVCI.Equals(vciConnectionState.CanCommunicateWithVCI) &&
				CanCommunicateWithCAN.Equals(vciConnectionState.CanCommunicateWithCAN) &&
				ConfiguredName.Equals(vciConnectionState.ConfiguredName) &&
				ConnectionType.Equals(vciConnectionState.ConnectionType) &&
				ChannelQuality.Equals(vciConnectionState.ChannelQuality) &&
				RoundTripTime.Equals(vciConnectionState.RoundTripTime);
			}
			catch (Exception)
			{
				return false;
			}

		}

		/// <summary>
		/// GetHashCode.
		/// </summary>
		public override int GetHashCode()
		{
			// Includes Timestamp although Equals ignores it, so two equal states may hash
			// differently. A null Id or ConfiguredName makes this throw.
			return NumberOfVCIChannels.GetHashCode() +
			ChannelNumber.GetHashCode() +
			Id.GetHashCode() +
			CanCommunicateWithVCI.GetHashCode() +
			CanCommunicateWithCAN.GetHashCode() +
			ConfiguredName.GetHashCode() +
			ConnectionType.GetHashCode() +
			ChannelQuality.GetHashCode() +
			RoundTripTime.GetHashCode() +
			Timestamp.GetHashCode();
		}

		/// <summary>
		/// For logging.
		/// </summary>
		public override string ToString()
		{
			// Labels are right-aligned to one width so values line up in the log.
			StringBuilder sb = new StringBuilder();
			sb.Append("  NumberOfVCIChannels: " + NumberOfVCIChannels + Environment.NewLine);
			sb.Append("        ChannelNumber: " + ChannelNumber + Environment.NewLine);
			sb.Append("                   Id: " + Id + Environment.NewLine);
			sb.Append("CanCommunicateWithVCI: " + CanCommunicateWithVCI + Environment.NewLine);
			sb.Append("CanCommunicateWithCAN: " + CanCommunicateWithCAN + Environment.NewLine);
			sb.Append("       ConfiguredName: " + ConfiguredName + Environment.NewLine);
			sb.Append("       ConnectionType: " + ConnectionType + Environment.NewLine);
			sb.Append("       ChannelQuality: " + ChannelQuality + Environment.NewLine);
			sb.Append("        RoundTripTime: " + RoundTripTime + Environment.NewLine);
			sb.Append("            TimeStamp: " + Timestamp + Environment.NewLine);
			return sb.ToString();
		}
	}
}
