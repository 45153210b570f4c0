/*
 * Shape data pairing a type string with an untyped ArrayList of alternatives.
 */
namespace Ixrano.Sdp.UserFunction.User
{
    public class AlternativeGroupData : MscShape
    {
        public string AlternativeType;
        public System.Collections.ArrayList Alternatives;
    }
}
