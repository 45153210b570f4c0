using System.Runtime.InteropServices;
using System.Security;

namespace Ixrano.Sdp.BriraRen.Managed
{
	/// <summary>
	/// This class wraps the native class Spin
	/// </summary>
	public unsafe class Spin : ISpin
	{
		/// <summary>
		/// The pointer is stored without ownership; nothing here releases it, so the native Spin
		/// must stay alive while this wrapper is used.
		/// </summary>
		private ss.ISpin* native;
		
		/// <summary>
		/// Provides a managed code mashalling support for the native type 'Spin'
		/// </summary>
		/// <param name="m">Native pointer value</param>
		/// <returns>ISpin value representing the native value</returns>
		public static ISpin Marshal(ss.ISpin* m)
		{
			// A null argument still produces an object, since this method performs no null test of
			// its own.
			return new Spin(m);
		}
		
		/// <summary>
		/// Constructor - wraps a native 'ss::Spin' instance
		/// </summary>
		/// <remarks>
		/// This constructor is made private to enforce that instances should only be created
		/// thru the 'Marshal' static method of the class. This ensures that null pointers can
		/// be returned as null references rather than objects with null pointers
		/// </remarks>
		private Spin(ss.ISpin* m)
		{
			this.native = m;
		}
	}
}
