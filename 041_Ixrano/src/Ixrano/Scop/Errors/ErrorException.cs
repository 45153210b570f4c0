/*
 * Error codes for vehicle components that could not be resolved, and an exception that carries one
 * of those codes next to its message.
 */
#region Kopia
namespace Ixrano.Scop.Errors
{
	
	#region
	using System;
	#endregion

	public enum errorCodes
	{
		NoError,
		NoEngineFound,
		NoGearBoxFound,
		NoRearAxleRatioFound,
		NoRearAxleFound,
		NoTopographyFound,
		NoRoadSurfaceFound,
		NoCabFound,
		NoConverterFound,
		WheelDontFound,
		/// <summary>
		/// UnKnownError is pinned to 100, while the members before it count up from 0 to 9.
		/// </summary>
		UnKnownError = 100
	}

	/// <summary>
	/// Summary description for FileNotFoundException.
	/// </summary>
	public class ComponentNotFoundException :Exception
	{
		public errorCodes errorCode;

		public ComponentNotFoundException(errorCodes errorCode, string message):base(message)
		{
			this.errorCode = errorCode;
		}
	
		
	}
}

#endregion
