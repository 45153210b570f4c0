namespace Ixrano.Sdp.Access
{
	/// <summary>
	/// User service of the Access business component, handed out by IAccessFactory.
	/// </summary>
	public interface IUSAccess
	{
	}
}
