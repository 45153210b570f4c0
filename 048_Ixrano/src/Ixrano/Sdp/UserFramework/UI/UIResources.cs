using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Ixrano.Sdp.UserFramework.UI
{
    /// <summary>
    /// Contains support to retrieve the BC specific Resource Dictionary
    /// </summary>
    /// <remarks>BC specifc Resource Dictionaries are stored outside the binary
    /// so that they can be dynamically loaded. This makes it possible to use the
    /// same binary for several customers, where BCs can be overloaded independently
    /// for every customer.
    ///</remarks>
    public static class UIResources
    {
        /// <summary>
        /// Keyed by the text before the first dot of each ".Resources" app setting key.
        /// </summary>
        private static readonly Dictionary<String, ResourceDictionary> rdDict;

        static UIResources()
        {
            rdDict = new Dictionary<String, ResourceDictionary>();

            //Load all the added BC resource dictionaries in the dictionary
            try
            {
                var settings = System.Configuration.ConfigurationManager.AppSettings;
                var keys = settings.AllKeys;

                // Any key containing ".Resources" is taken; two keys with the same prefix make Add
                // throw, and the static constructor fails.
                foreach (var key in keys)
                {
                    if (key.Contains(".Resources"))
                    {
                        var assemblyName = key.Split('.');
                        // The setting value is a relative pack URI for the resource dictionary.
                        var rDicName = settings[key];
                        rdDict.Add(assemblyName[0], CreateResourceDictionary(rDicName));
                    }
                }
            }
            catch (Exception ex)
            {
                //do not log this exception since this will be caught by the Global Exception Handler in MIROTO
                throw new ApplicationException("Could not load ResourceDictionary", ex);
            }
        }

        /// <summary>
        /// Gets the ResourceDictionary linked to the given bcName
        /// </summary>
        public static ResourceDictionary Resource(String bcName)
        {
            try
            {
                // Null or empty names return null; an unknown name throws through the dictionary
                // indexer.
                if (String.IsNullOrEmpty(bcName))
                {
                    return null;
                }
                return rdDict[bcName];
            }
            catch (Exception ex)
            {
                //do not log this exception since this will be caught by the Global Exception Handler in MIROTO
                throw new ApplicationException("Could not find ResourceDictionary", ex);
            }
        }

        /// <summary>
        /// Gets the value specified by the key in the bc specific resource dictionary
        /// </summary>
        /// <typeparam name="T">type of the object defined by the resource key</typeparam>
        /// <param name="bcName">name of the resource dictionary</param>
        /// <param name="key">resource key</param>
        /// <returns>object defined by the resource key</returns>
        public static T Get<T>(String bcName, String key)
            where T : class
        {
            Object retVal = null;

            try
            {
                if (rdDict.ContainsKey(bcName))
                {
                    var rd = rdDict[bcName];

                    if (rd.Contains(key))
                    {
                        retVal = rd[key];
                    }
                }

                return retVal as T;
            }
            catch (Exception ex)
            {
                //do not log this exception since this will be caught by the Global Exception Handler in MIROTO
                throw new ApplicationException("Could not find bcName/key in the ResourceDictionary", ex);
            }
        }

        #region Private Methods

        private static ResourceDictionary CreateResourceDictionary(String uriPath)
        {
            return new ResourceDictionary()
            {
                Source = new Uri(uriPath, UriKind.Relative)
            };
        }

        #endregion
    }
}
