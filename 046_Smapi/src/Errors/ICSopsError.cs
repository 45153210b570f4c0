/*
 * Error entry exposing a description text and an occurrence count.
 */
namespace Smapi.Errors
{
    public interface ICSopsError
    {
        string Description { get; }
        int Occurrences { get; }
    }
}
