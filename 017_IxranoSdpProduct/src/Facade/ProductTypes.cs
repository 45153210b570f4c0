/*
 * Shared delegate and enums for the product services: the progress callback, product kinds,
 * progress steps, step results and the two Sops file formats.
 */
namespace Ixrano.Sdp.Product.Facade
{
    public delegate void ProgressAsyncCallback(IProgress progress);

    public enum ProductType
    {
        Truck,
        Bus,
        IM,
        IM_With_Sops,
        None
    }

    public enum PropertyProgressSteps
    {
        None,
        ReadProperty,
        AdjustProperty,
        WriteProperty,
        WriteSops,
        ReadSops
    }

    public enum PropertyResult
    {
        Pending,
        Succeded,
        Failed
    }

    public enum SopsFileType
    {
        Crypto,
        Xml
    }
}
