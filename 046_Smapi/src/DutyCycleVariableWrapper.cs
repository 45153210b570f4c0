/*
 * Wraps an ICS_DutyCycleVariable pointer for managed code, reports its runtime type name through
 * ClassType, and passes the disposing flag unchanged to the base class release logic.
 */
namespace Smapi
{
    internal class DutyCycleVariableWrapper : NativeDutyCycleVariableBase, ICBaseInterface
    {
        public virtual string ClassType() { return GetType().Name; }
        public unsafe DutyCycleVariableWrapper(ICS_DutyCycleVariable* nativeInterface) : base(nativeInterface)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);
                return;
            }
            base.Dispose(false);
        }
    }
}
