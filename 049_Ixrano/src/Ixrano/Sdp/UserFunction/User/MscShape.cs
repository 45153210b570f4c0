namespace Ixrano.Sdp.UserFunction.User
{
    /// <summary>
    /// Base of the shape data of a message sequence chart: the time id orders the shapes down the
    /// chart, the source names the instance the shape starts from.
    /// </summary>
    public class MscShape
    {
        public int TimeId;
        public string Source;
    }
}
