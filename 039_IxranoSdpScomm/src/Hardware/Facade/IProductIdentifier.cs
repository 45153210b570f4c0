/*
 * A single check of whether the product is the same, reported as an int rather than a bool.
 */
namespace Ixrano.Sdp.Scomm.Hardware.Facade
{
    public interface IProductIdentifier
    {
        int CheckIfProductIsTheSame();
    }
}
