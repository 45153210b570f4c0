namespace Ixrano.Sdp.GuidedMethod.User
{
    public partial class SpecificServiceHandler
    {
        /// <summary>
        /// The handler is empty until specific services are added for the step.
        /// </summary>
        private void Initialize()
        {
            IsEmpty = _specificServices.Count == 0;
        }
    }
}
