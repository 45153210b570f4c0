namespace Ixrano.Sdp.GuidedMethod.User
{
    public unsafe partial class StepPicture
    {
        /// <summary>
        /// Takes the picture of the model's current step.
        /// </summary>
        private void Initialize()
        {
            _imageName = Module1.StepContent_GetText(_model.CurrentStep, Module1.StepText.Picture);
        }
    }
}
