using System;

namespace Ixrano.Sdp.GuidedMethod.User
{
    /// <summary>
    /// What the current step shows and drives: its pictures, IO read/activate, specific services,
    /// read results and IO record session. Each part reads its own definition from the step.
    /// </summary>
    public class StepContent : IDisposable
    {
        public StepContent(GuidedMethodModelWrapper model)
        {
            Picture = new StepPicture(model);
            DynPicture = new DynamicPicture(model);
            IOReadActivateHandler = new IOReadActivateHandler(model);
            SpecificServiceHandler = new SpecificServiceHandler(model);
            ReadResultHandler = new ReadResultHandler(model);
            IORecordSessionHandler = new IORecordSessionHandler(model);
        }

        public StepPicture Picture { get; private set; }

        public DynamicPicture DynPicture { get; private set; }

        public IOReadActivateHandler IOReadActivateHandler { get; private set; }

        public SpecificServiceHandler SpecificServiceHandler { get; private set; }

        public ReadResultHandler ReadResultHandler { get; private set; }

        public IORecordSessionHandler IORecordSessionHandler { get; private set; }

        /// <summary>
        /// True when the step has nothing to show besides its texts.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return Picture.IsEmpty && DynPicture.IsEmpty && IOReadActivateHandler.IsEmpty
                    && SpecificServiceHandler.IsEmpty && ReadResultHandler.IsEmpty && IORecordSessionHandler.IsEmpty;
            }
        }

        public void Dispose()
        {
            IORecordSessionHandler.Dispose();
            ReadResultHandler.Dispose();
            SpecificServiceHandler.Dispose();
            IOReadActivateHandler.Dispose();
            DynPicture.Dispose();
            Picture.Dispose();
        }
    }
}
