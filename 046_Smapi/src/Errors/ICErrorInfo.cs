/*
 * Error details that UpdateErrorInformation reads back, copying What, ErrorGroup, ErrorAction and
 * NegativeResponse into its outputs.
 */
namespace Smapi.Errors
{
    using Smapi;

    public interface ICErrorInfo : ICBaseInterface
    {
        ErrorAction ErrorAction { get; }
        ErrorGroup ErrorGroup { get; }
        ScommHResult Error { get; }
        byte NegativeResponse { get; }
        string What { get; }
    }
}
