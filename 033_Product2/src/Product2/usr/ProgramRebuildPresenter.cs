/*
 * Presenter for the program rebuild. It builds a new ProgramRebuildModel bound to itself and a
 * given wrapper, and a fresh ProgramRebuildModelWrapper. The guided rebuild presenter inherits
 * these factories.
 */
using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.UserFramework;
using UserFramework2;
using UserFramework2.Presenter;

namespace Product2.usr
{
    /// <summary>
    /// UI logic class for the System program rebuild.
    /// </summary>
    public class ProgramRebuildPresenter : PPIProgramRebuildPresenter
    {
        public IReceiver CreateProgramRebuildReceiver(IModelWrapper modelWrapper)
        {
            return new ProgramRebuildModel(this, modelWrapper);
        }

        public IModelWrapper CreateProgramRebuildWrapper()
        {
            return new ProgramRebuildModelWrapper();
        }
    }
}
