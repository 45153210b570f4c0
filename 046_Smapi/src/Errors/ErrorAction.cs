/*
 * Suggested follow-up for an error; NotDefined (-1) is the value UpdateErrorInformation starts
 * from.
 */
namespace Smapi.Errors
{
    public enum ErrorAction
    {
        NotDefined = -1,
        NoAction = 0,
        Reinstall = 1,
        ConnectHW = 2,
        Retry = 3
    }
}
