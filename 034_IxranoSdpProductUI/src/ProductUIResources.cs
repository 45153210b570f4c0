/*
 * Looks up display texts in the "Product" group of the shared UI resources. A missing or empty
 * entry is logged as an error and yields string.Empty, so callers never receive null.
 */
using System.Windows;
using Ixrano.Sdp.UserFramework.UI;
using Ixrano.Sdp.LogHandler;

namespace Ixrano.Sdp.Product.UI
{
    /// <summary>
    /// Product UI resource texts.
    /// </summary>
    public class ProductUIResources
    {
        public static string GetResourceText(string key)
        {
            string rText = UIResources.Get<string>("Product", key);
            if (rText == null || rText == string.Empty)
            {
                string msg = "Product resource text for text identifier <" + key + "> not available.";
                Log.WriteErrorLogEvent(msg);
                return string.Empty;
            }

            return rText;
        }
    }
}
