using System.Runtime.InteropServices;
using System.Security;

namespace Ixrano.Sdp.BriraRen.Managed
{
	/// <summary>
	/// This class wraps the native class BSBriraRen
	/// </summary>
	public unsafe class BSBriraRen : IBSBriraRen
	{
		/// <summary>
		/// The pointer is held as given; the wrapper never frees or checks it, so the native object
		/// must outlive this instance.
		/// </summary>
		private ss.IBSBriraRen* native;
		
		/// <summary>
		/// Provides a managed code mashalling support for the native type 'BSBriraRen'
		/// </summary>
		/// <param name="m">Native pointer value</param>
		/// <returns>IBSBriraRen value representing the native value</returns>
		public static IBSBriraRen Marshal(ss.IBSBriraRen* m)
		{
			// No null check here, so a null pointer yields a wrapper around null; callers that
			// need null mapped to null use ManagedFactory.Marshal.
			return new BSBriraRen(m);
		}
		
		/// <summary>
		/// Constructor - wraps a native 'ss::BSBriraRen' instance
		/// </summary>
		/// <remarks>
		/// This constructor is made private to enforce that instances should only be created
		/// thru the 'Marshal' static method of the class. This ensures that null pointers can
		/// be returned as null references rather than objects with null pointers
		/// </remarks>
		private BSBriraRen(ss.IBSBriraRen* m)
		{
			this.native = m;
		}
	}
}
