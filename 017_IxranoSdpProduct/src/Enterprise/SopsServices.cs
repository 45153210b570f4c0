/*
 * Saves the product's evaluated SOPS to a crypto file or an XML file while holding the product
 * global mutex. This keeps the save from running alongside other holders of that mutex.
 */
using System;
using Ixrano.Sdp.LogHandler;
using Ixrano.Sdp.Product.Facade;

namespace Ixrano.Sdp.Product.Enterprise
{
    class SopsServices : ISopsServices
    {
        private readonly Product _product;

        public SopsServices(Product product)
        {
            _product = product;
        }

        public void SaveSopsToFile(string fileName, SopsFileType sopsFileType)
        {
            Manager.ProductGlobalMutex.WaitOne();
            try
            {
                // A SopsFileType other than these two writes nothing and returns without error.
                switch (sopsFileType)
                {
                    case SopsFileType.Crypto:
                        _product.EvaluatedSops.SaveToCryptoFile(fileName);
                        break;
                    case SopsFileType.Xml:
                        _product.EvaluatedSops.SaveToXML(fileName);
                        break;
                }
            }
            catch (Exception)
            {
                // Failures are logged and rethrown. The finally block releases the mutex on both
                // the success and failure paths.
                Log.WriteDeveloperLogEvent("Could not save SOPS to file: " + fileName);
                throw;
            }
            finally
            {
                Manager.ProductGlobalMutex.Release();
            }
        }
    }
}
