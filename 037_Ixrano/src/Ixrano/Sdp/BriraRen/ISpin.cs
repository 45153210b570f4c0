/*
 * Declares a BriraRen spin as an interface with no members.
 */
namespace Ixrano.Sdp.BriraRen
{
	public interface ISpin
	{
	}
}
