namespace Ixrano.Sdp.UserFunction.User
{
    /// <summary>
    /// InstNames is an untyped ArrayList; readers must cast each entry.
    /// </summary>
    public class SequenceReferenceData : MscShape
    {
        public System.Collections.ArrayList InstNames;
        public string Note;
    }
}
