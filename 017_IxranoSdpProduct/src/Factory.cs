/*
 * Returns the shared Enterprise Manager singleton as the product entry point.
 */
using Ixrano.Sdp.Ecu.Enterprise;
using Ixrano.Sdp.Product.Facade;

namespace Ixrano.Sdp.Product
{
   public sealed class Factory
   {
      public static IBSProduct GetIBSManager() { return Enterprise.Manager.Instance; }
   }
}
