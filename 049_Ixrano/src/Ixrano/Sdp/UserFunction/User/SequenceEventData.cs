/*
 * Shape data with an integer event type, four string fields and a note.
 */
namespace Ixrano.Sdp.UserFunction.User
{
    public class SequenceEventData : MscShape
    {
        public int EventType;
        public string Dest;
        public string Can;
        public string Op;
        public string Val;
        public string Note;
    }
}
