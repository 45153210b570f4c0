// Stand-in for the native SCOMM library (ICS_ErrorInfo: the last error of an object), not the product's code.
namespace ScommNative
{
    public class ErrorInfo
    {
        public int Code;
        public string What;
        public ErrorGroup Group;
        public ErrorAction Action;
        /// <summary>The negative response byte of a control unit, 0 when none.</summary>
        public byte NegativeResponse;

        public ErrorInfo(int code, string what, ErrorGroup group, ErrorAction action)
        {
            Code = code;
            What = what;
            Group = group;
            Action = action;
        }

        public static readonly ErrorInfo None = new ErrorInfo(Result.Ok, string.Empty, ErrorGroup.Scomm, ErrorAction.NoAction);
    }

    /// <summary>Keeps the last error of a simulation object; every call answers its code.</summary>
    public abstract class ErrorSource
    {
        public ErrorInfo LastError = ErrorInfo.None;

        protected int Ok()
        {
            LastError = ErrorInfo.None;
            return Result.Ok;
        }

        protected int Error(int code, string what, ErrorGroup group, ErrorAction action)
        {
            LastError = new ErrorInfo(code, what, group, action);
            return code;
        }
    }
}
