namespace Ixrano.Sdp.GuidedMethod.User
{
    public partial class OperationalDataHandler
    {
        /// <summary>
        /// The variables are added by the step that reads operational data; nothing to set up.
        /// </summary>
        private void Initialize()
        {
        }
    }
}
