using System;

namespace Ixrano.Sdp.Access
{
	/// <summary>
	/// Facade factory of the Access business component, found through FactoryManager.
	/// </summary>
	public interface IAccessFactory
	{
		ToType Marshal<ToType>(IntPtr from);

		IUSAccess GetIUSAccess();

		IUSAccess IUSAccess { get; }
	}
}
