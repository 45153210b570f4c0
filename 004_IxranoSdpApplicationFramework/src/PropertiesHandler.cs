/*
 * Exposes process-wide Properties instances for three configuration files. Two live in the current
 * working directory and are opened without file creation. The global one sits under the common
 * application data folder and is built lazily on first access, with file and key creation enabled.
 */
using System;

namespace Ixrano.Sdp.ApplicationFramework
{
    public class PropertiesHandler
    {
        public static Properties CurrentSdp3ApplicationConfig = new Properties(Environment.CurrentDirectory, "SDP3Application.config", false);
        private static readonly object LockGlobalConfigFile = new object();

        private static Properties _globalSdp3ApplicationConfig;
        public static Properties GlobalSdp3ApplicationConfig
        {
            get
            {
                try
                {
                    lock (LockGlobalConfigFile)
                    {
                        // Any exception, such as file creation failing because the Ixrano\MIROTO
                        // folder is missing, returns null and leaves the field unset, so the next
                        // access tries again.
                        return _globalSdp3ApplicationConfig ?? (_globalSdp3ApplicationConfig = new Properties(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
                                                                                                              + "\\Ixrano\\MIROTO\\", "SDP3ApplicationGlobal.config", true));
                    }
                }
                catch
                {
                    return null;
                }
            }
        }

        public static Properties LogHandlerConfig = new Properties(Environment.CurrentDirectory, "LogHandler.config", false);
        
    }
}
