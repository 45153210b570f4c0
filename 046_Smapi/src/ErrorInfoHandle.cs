using System.Runtime.InteropServices;

namespace Smapi
{
	/// <summary>
	/// Error information handle that exposes the common base interface.
	/// </summary>
	internal class ErrorInfoHandle : ErrorInfoHandleBase, ICBaseInterface
	{
		public virtual string ClassType() { return GetType().Name; }
		/// <summary>
		/// Adds no state; all ownership stays with ErrorInfoHandleBase.
		/// </summary>
		public unsafe ErrorInfoHandle(ICS_ErrorInfo * nativeInterface) : base(nativeInterface)
		{
			return;
		}

		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			base.Dispose(disposing);

			return;
		}
	} //End of class ErrorInfoHandle.
} //End of namespace Smapi.
