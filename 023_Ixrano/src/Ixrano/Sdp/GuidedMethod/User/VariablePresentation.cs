using System.Collections.Generic;

namespace Ixrano.Sdp.GuidedMethod.User
{
    /// <summary>
    /// The user inputs a step shows together.
    /// </summary>
    public class VariablePresentation
    {
        private readonly List<UserInput> _variables = new List<UserInput>();

        public List<UserInput> Variables
        {
            get { return _variables; }
        }
    }
}
