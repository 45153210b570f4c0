/*
 * A duty-cycle variable built on DutyCycleVariableWrapper; its Dispose passes the disposing flag
 * unchanged to the base.
 */
namespace Smapi.Types
{
    using Smapi;

    internal partial class CDutyCycleVariable : DutyCycleVariableWrapper, ICDutyCycleVariable
    {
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
