/*
 * Declares a BriraRen campaign as an interface with no members.
 */
namespace Ixrano.Sdp.BriraRen
{
	public interface ICampaign
	{
	}
}
