/*
 * Adds a virtual ClassType that reports the runtime subclass name, on top of the native object
 * base.
 */
namespace Smapi
{
	internal unsafe class NativeInterfaceBase : NativeObjectBase, ICBaseInterface
	{
		public virtual string ClassType() { return GetType().Name; }
		public NativeInterfaceBase(ICS_SCOMMConfigurationHandler* nativeInterface)
			: base(nativeInterface)
		{
		}
	}
}
