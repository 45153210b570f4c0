/*
 * Shape data carrying start and stop time ids plus a note.
 */
namespace Ixrano.Sdp.UserFunction.User
{
    public class AlternativeData : MscShape
    {
        public int StartTimeId;
        public int StopTimeId;
        public string Note;
    }
}
