using System.Runtime.InteropServices;

namespace Smapi
{
	/// <summary>
	/// ECU handle that exposes the common base interface.
	/// </summary>
	internal class EcuHandle : EcuHandleBase, ICBaseInterface
	{
		public virtual string ClassType() { return GetType().Name; }
		/// <summary>
		/// Adds no state; all ownership stays with EcuHandleBase.
		/// </summary>
		public unsafe EcuHandle(ICS_DefaultECU * nativeInterface) : base(nativeInterface)
		{
			return;
		}

		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			base.Dispose(disposing);

			return;
		}
	} //End of class EcuHandle.
} //End of namespace Smapi.
