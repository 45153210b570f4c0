/*
 * Declares a factory that builds a CKwp2000 around the given ICDefaultEcu and returns it typed as
 * ICKwp2000.
 */
using Smapi.Errors;
using Smapi.Libraries.Kwp2000.Parameters;

namespace Smapi.Libraries.Kwp2000
{
    // --------------------------------------------------------------------------------------------
    public class CKwp2000Factory
    {
        // ----------------------------------------------------------------------------------------
        public ICKwp2000 CreateInstance(ICDefaultEcu defaultEcu)
        {
            return new CKwp2000(defaultEcu);
        }
    }
}
