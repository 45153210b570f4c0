/*
 * Shape data holding start and stop time ids, a name presentation string, and start and end notes.
 */
namespace Ixrano.Sdp.UserFunction.User
{
    public class TimerData : MscShape
    {
        public int StartTimeId;
        public int StopTimeId;
        public string NamePresentation;
        public string StartNote;
        public string EndNote;
    }
}
