/*
 * Shape data adding only a free-text note to the inherited MscShape members.
 */
namespace Ixrano.Sdp.UserFunction.User
{
    public class SequenceFunctionData : MscShape
    {
        public string Note;
    }
}
