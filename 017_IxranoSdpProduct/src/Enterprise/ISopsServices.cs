/*
 * Declares saving Sops to a named file in Crypto or Xml format.
 */
namespace Ixrano.Sdp.Product.Enterprise
{
    public interface ISopsServices
    {
        void SaveSopsToFile(string fileName, Ixrano.Sdp.Product.Facade.SopsFileType sopsFileType);
    }
}
