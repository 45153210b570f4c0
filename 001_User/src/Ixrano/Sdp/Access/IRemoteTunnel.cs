namespace Ixrano.Sdp.Access
{
	/// <summary>
	/// A tunnel opened through the remote access connection.
	/// </summary>
	public interface IRemoteTunnel
	{
	}
}
