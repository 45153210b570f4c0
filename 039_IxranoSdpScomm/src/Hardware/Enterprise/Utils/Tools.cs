/*
 * Helpers that map a channel quality percentage to a level, and build per-user and machine-wide
 * data folder paths.
 */
using System;
using Ixrano.Sdp.ResourceFramework;

namespace Ixrano.Sdp.Scomm.Hardware.Enterprise.Utils
{
	internal class Tools
	{
		internal static int CalculateChannelQualityInt(ulong? channelQualityPercentage)
		{
			var channelQuality = 0;
			if (channelQualityPercentage.HasValue)
			{
				channelQuality = (int)channelQualityPercentage.Value;
			}
			// Integer division gives levels in steps of 25: null or 0–24 gives 1, 25–49 gives 2,
			// 75–99 gives 4, and 100 gives 5, which is clamped to 4 below.
			var channelQualityScalableSingle = (channelQuality / 25) + 1;
			if (channelQualityScalableSingle == 5)
			{
				channelQualityScalableSingle = 4;
			}
			return channelQualityScalableSingle;
		}

		public static string AppDataPath = Environment.GetFolderPath(
			Environment.SpecialFolder.ApplicationData) + @"\Ixrano\MIROTO\";

		public static string CommonDataPath = Environment.GetFolderPath(
			Environment.SpecialFolder.CommonApplicationData) + @"\Ixrano\MIROTO\";
	}
}
