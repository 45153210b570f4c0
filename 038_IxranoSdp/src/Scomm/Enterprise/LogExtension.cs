/*
 * Reads the logfileExtension application setting and returns it, wrapping any failure to read the
 * configuration in an ApplicationException.
 */
using System;
using System.Configuration;

namespace Ixrano.Sdp.Scomm.Enterprise {

    public class LogExtension {

        public static string LogfileExtension {
            get {
                string extension;
                string result;
                try {
                    // The AppSettings indexer returns null when the key is absent.
                    extension = ConfigurationManager.AppSettings["logfileExtension"];
                } catch (Exception ex) {
                    throw new ApplicationException("Could not load ResourceDictionary", ex);
                }
                result = extension;
                return result;
            }
        }

    }

}
