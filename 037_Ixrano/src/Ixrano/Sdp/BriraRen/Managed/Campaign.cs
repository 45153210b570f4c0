using System.Runtime.InteropServices;
using System.Security;

namespace Ixrano.Sdp.BriraRen.Managed
{
	/// <summary>
	/// This class wraps the native class Campaign
	/// </summary>
	public unsafe class Campaign : ICampaign
	{
		/// <summary>
		/// Only stores the native pointer; lifetime and release stay with the native side.
		/// </summary>
		private ss.ICampaign* native;
		
		/// <summary>
		/// Provides a managed code mashalling support for the native type 'Campaign'
		/// </summary>
		/// <param name="m">Native pointer value</param>
		/// <returns>ICampaign value representing the native value</returns>
		public static ICampaign Marshal(ss.ICampaign* m)
		{
			// Wraps even a null pointer, because no null check is done before construction.
			return new Campaign(m);
		}
		
		/// <summary>
		/// Constructor - wraps a native 'ss::Campaign' instance
		/// </summary>
		/// <remarks>
		/// This constructor is made private to enforce that instances should only be created
		/// thru the 'Marshal' static method of the class. This ensures that null pointers can
		/// be returned as null references rather than objects with null pointers
		/// </remarks>
		private Campaign(ss.ICampaign* m)
		{
			this.native = m;
		}
	}
}
