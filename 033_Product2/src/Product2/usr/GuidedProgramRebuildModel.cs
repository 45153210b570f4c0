/*
 * Guided variant of the program rebuild model: initialization starts the guided rebuild at once,
 * and reset sets a flag through Module1 on the product manager before resetting the wrapper.
 */
namespace Product2.usr
{

    /// <summary>
    /// The program rebuild model.
    /// </summary>
    partial class GuidedProgramRebuildModel : ProgramRebuildModel
    {
        public void InitializeGuidedRebuild(string serviceName, string uiName)
        {
            StartGuidedRebuild();
        }

        public unsafe void ResetGuidedRebuild()
        {
            Module1.SetFlag5(Module1.GetOrCreateProductManager());
            ResetModelWrapper(modelWrapper);
        }
    }
}
