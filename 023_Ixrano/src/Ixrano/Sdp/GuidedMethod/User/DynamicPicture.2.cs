namespace Ixrano.Sdp.GuidedMethod.User
{
    public unsafe partial class DynamicPicture
    {
        /// <summary>
        /// Takes the dynamic picture of the model's current step.
        /// </summary>
        private void Initialize()
        {
            _imageName = Module1.StepContent_GetText(_model.CurrentStep, Module1.StepText.DynamicPicture);
        }
    }
}
