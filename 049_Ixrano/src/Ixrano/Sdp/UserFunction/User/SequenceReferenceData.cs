namespace Ixrano.Sdp.UserFunction.User
{
    /// <summary>
    /// InstNames is an untyped ArrayList; readers must cast each entry.
    /// </summary>
    public class SequenceReferenceData : MscShape
    {
        public System.Collections.ArrayList InstNames;
        /// <summary>The name of the chart (scenario) the reference refers to.</summary>
        public string Name;
        public string Note;
    }
}
