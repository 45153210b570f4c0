using System.Runtime.InteropServices;

namespace Smapi
{
	/// <summary>
	/// Base class for native ECU interface objects.
	/// </summary>
	internal class NativeEcuWrapper : NativeWrapper, ICBaseInterface
	{
		public virtual string ClassType() { return GetType().Name; }
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="nativeInterface">
		/// Unmanaged object pointer.
		/// </param>
		public unsafe NativeEcuWrapper(ICS_ECU_ID* nativeInterface) : base(nativeInterface)
		{
		}

		/// <summary>
		/// Holds no resources of its own; it only passes the disposing flag on to NativeWrapper
		/// inside finally.
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if(disposing)
			{
				try
				{
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				try
				{
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
	}
}
