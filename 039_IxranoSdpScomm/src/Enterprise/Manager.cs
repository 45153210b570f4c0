/*
 * Process-wide singleton that lazily builds one ScommProductHandler and one SdpErrorHandling, and
 * wraps an external error code together with a last error code into SdpErrorInformation.
 */
using Ixrano.Sdp.Scomm.Enterprise.Error;
using Ixrano.Sdp.Scomm.Resource;

namespace Ixrano.Sdp.Scomm.Enterprise
{
	public class Manager
	{
		private static readonly object LockObject = new object();
		private static Manager _instance;

		private ScommProductHandler _scommProductHandler;
		private SdpErrorHandling _errorHandler;

		private Manager()
		{
		}

		public static Manager Instance
		{
			get
			{
				// Only creation of the Manager itself is locked; the two handler properties below
				// create their objects on first access without this lock.
				lock (LockObject)
				{
					return _instance ?? (_instance = new Manager());
				}
			}
		}

		public ScommProductHandler ScommProductHandler
		{
			get
			{
				return _scommProductHandler ??
				       (_scommProductHandler = new ScommProductHandler());
			}
		}

		public SdpErrorHandling ErrorHandler
		{
			get { return _errorHandler ?? (_errorHandler = new SdpErrorHandling()); }
		}

		public SdpErrorInformation CreateSdpErrorInformation(ExternalErrorCode externalErrorCode, int lastErrorCode)
		{
			return new SdpErrorInformation(new ExternalErrorInformation(externalErrorCode), lastErrorCode);
		}
	}
}
