/*
 * Converts return codes or ICS error objects into SdpErrorInformation and logs the ones that carry
 * an error. For hardware, VCI or ECU errors it asks the VCI supervisor to recover, and marks the
 * result for resend when that succeeds. Both public overloads hold one lock object while they
 * work.
 */
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Scomm.Enterprise.Error
{
	public class SdpErrorHandling
	{
		private readonly object _lockObject = new object();

		internal SdpErrorHandling()
		{
		}

		public SdpErrorInformation CheckError(int returnCode, IcsError icsError)
		{
			lock (_lockObject)
			{
				// The ICS error is used only when the call also returned non-zero; in every other
				// case the return code alone decides.
				if (icsError != null && returnCode != 0)
				{
					return Manager.Instance.ErrorHandler.CheckError(icsError);
				}
				return Manager.Instance.ErrorHandler.CheckError(returnCode);
			}
		}

		public SdpErrorInformation CheckError(int returnCode)
		{
			lock (_lockObject)
			{
				SdpErrorInformation sdpErrorInformation = new SdpErrorInformation(returnCode);
				if (sdpErrorInformation.HasError)
				{
					sdpErrorInformation.LogInformation();
				}
				ActOnErrorInformation(sdpErrorInformation);
				return sdpErrorInformation;
			}
		}

		private SdpErrorInformation CheckError(IcsError icsError)
		{
			if (icsError == null)
			{
				return SdpErrorInformation.FailedSdpErrorInformation;
			}
			SdpErrorInformation sdpErrorInformation = new SdpErrorInformation(icsError);
			if (sdpErrorInformation.HasError)
			{
				sdpErrorInformation.LogInformation();
			}
			ActOnErrorInformation(sdpErrorInformation);
			return sdpErrorInformation;
		}

		private void ActOnErrorInformation(SdpErrorInformation sdpErrorInformation)
		{
			switch (sdpErrorInformation.InternalId)
			{
				case InternalErrorId.HwError:
				case InternalErrorId.VciError:
				case InternalErrorId.EcuError:
					// If recovery fails, ClientAction stays as SdpErrorInformation set it; only a
					// successful recovery switches it to Resend.
					if (RecoverVci())
					{
						sdpErrorInformation.ClientAction = ClientAction.Resend;
					}
					break;
				default:
					break;
			}
		}

		private bool RecoverVci()
		{
			return Ixrano.Sdp.Scomm.Hardware.Enterprise.HwManager.Instance.GetVCISupervisor().RecoverVCIError(200);
		}
	}
}
