namespace Ixrano.Sdp.BriraRen
{
	/// <summary>
	/// The BriraRen business service.
	/// </summary>
	public interface IBSBriraRen
	{
	}
}
