namespace Ixrano.Sdp.Scomm.Enterprise.Error
{
	public enum ErrorGroup
	{
		Scomm,
		Kwp,
		DataBase,
		Application,
		Ecu,
		Vci2,
		UsbKey,
		Psm,
		Sops
	};

	/// <summary>
	/// Information that is returned by Scomm when functions fail.
	/// Is used by client applications when deciding about what to do after a failure.
	/// </summary>
	public enum ErrorAction
	{
		NoAction,
		Reinstall,
		ConnectHw,
		Retry
	};

	/// <summary>
	/// Has the same members in the same order as ClientAction, so their numeric values match.
	/// </summary>
	public enum Action
	{
		NoAction,
		Resend,
		WaitResend,
		Restore,
		RestoreResend
	};

	/// <summary>
	/// Action to be taken by the client application.
	/// </summary>
	public enum ClientAction
	{
		NoAction,
		Resend,
		WaitResend,
		Restore,
		RestoreResend
	};
}
