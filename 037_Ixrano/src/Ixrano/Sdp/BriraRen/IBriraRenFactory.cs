using System;

namespace Ixrano.Sdp.BriraRen
{
	/// <summary>
	/// Facade factory of the BriraRen business component, found through FactoryManager.
	/// </summary>
	public interface IBriraRenFactory
	{
		ToType Marshal<ToType>(IntPtr from);

		IBSBriraRen GetIBSBriraRen();

		IBSBriraRen IBSBriraRen { get; }
	}
}
