/*
 * Wraps an ICS_Product pointer, reports its runtime type name through ClassType, and passes the
 * disposing flag unchanged to NativeProductBase's release logic.
 */
namespace Smapi
{
    internal class ProductWrapper : NativeProductBase, ICBaseInterface
    {
        public virtual string ClassType() { return GetType().Name; }
        public unsafe ProductWrapper(ICS_Product* nativeInterface) : base(nativeInterface)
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
