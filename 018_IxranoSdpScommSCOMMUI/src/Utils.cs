namespace Ixrano.Sdp.Scomm.SCOMMUI
{
    using Ixrano.Sdp.UserFramework.UI;
    using System;

    /// <summary>
    /// Contains a static method for getting scomm UI resources.
    /// </summary>
    internal class Utils
    {
        /// <summary>
        /// Retrieves the value associated with the specified key, from
        /// the source specified in the configuration file.
        /// </summary>
        /// <param name="key">The key for the value to retrieve.</param>
        /// <returns>The value associated with key.</returns>
        public static string GetText(String key)
        {
            // Any lookup failure or missing key yields an empty string, so callers never get null
            // or an exception. A missing key therefore shows as blank text.
            try
            {
                var text = UIResources.Get<string>("SCOMM", key);

                return text ?? "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Same as GetText, but reads from the Authorizer resource source.
        /// </summary>
        public static string GetTextAuthorizer(String key)
        {
            try
            {
                var text = UIResources.Get<string>("Authorizer", key);

                return text ?? "";
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
