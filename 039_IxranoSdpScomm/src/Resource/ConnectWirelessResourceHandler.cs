/*
 * Persists the wireless favorites list and the window settings as binary-serialized files in a
 * folder under the user's application-data directory. Saves and loads share one static lock, so
 * reads and writes from any instance are serialized. Failures become a return code of -1 instead
 * of an exception, and 0 means success. Loading deserializes through a binder that admits only
 * primitives, strings, enums, arrays and List<T> of allowed types, and types from this class's
 * assembly or the one declaring IFavoriteVciData. Callers then cast the result and get null when
 * the stored object has another type.
 */
using Ixrano.Sdp.LogHandler;
using Ixrano.Sdp.Scomm.Hardware.Facade.Resource;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;

namespace Ixrano.Sdp.Scomm.Resource
{
    /// <summary>
    /// Represents the Scomm-specific resource-handler for the ConnectWireless-function.
    /// </summary>
    internal sealed class ConnectWirelessResourceHandler : IConnectWirelessResourceHandler
    {
        #region Private Member Variables

        /// <summary>
        /// This folder is created on demand before each save or load, and both file paths below sit
        /// directly in it.
        /// </summary>
        static readonly string _path =
            Environment.GetFolderPath(
            Environment.SpecialFolder.ApplicationData) +
            "\\ixrano\\miroto";

        static readonly string _favoritesPath =
            Environment.GetFolderPath(
            Environment.SpecialFolder.ApplicationData) +
            "\\ixrano\\miroto\\SDP3VciFavorites.ini";

        static readonly string _windowsSettingsPath =
            Environment.GetFolderPath(
            Environment.SpecialFolder.ApplicationData) +
            "\\ixrano\\miroto\\SDP3ConnectWirelessWindowSettings.ini";

        /// <summary>
        /// The lock is static, so it covers every instance of the handler.
        /// </summary>
        static readonly object LockObject = new object();

        #endregion

        #region Implementing IConnectWirelessResourceHandler

        public int SaveFavoritesData(List<IFavoriteVciData> favoritesVciList)
        {
            Log.WriteDeveloperLogEvent("Saving the list of Vci-favorites.", FILENAME);
            return SaveToDisk(favoritesVciList, _favoritesPath);
        }

        public int LoadFavoritesData(out List<IFavoriteVciData> favoritesVciList)
        {
            object o;
            int retVal = LoadFromDisk(out o, _favoritesPath);

            Log.WriteDeveloperLogEvent("Loading the list of Vci-favorites.", FILENAME);
            // A load failure and a stored object of another type both give null here; retVal tells
            // only the first (-1) apart from success (0).
            favoritesVciList = o as List<IFavoriteVciData>;
            return retVal;
        }

        public int SaveWindowSpecificSettings(IConnectWirelessWindowSettings windowSettings)
        {
            Log.WriteDeveloperLogEvent("Saving the specific wireless-vci-wizard-window settings.", FILENAME);
            return SaveToDisk(windowSettings, _windowsSettingsPath);
        }

        public int LoadWindowSpecificSettings(out IConnectWirelessWindowSettings windowSettings)
        {
            Log.WriteDeveloperLogEvent("Loading the specific wireless-vci-wizard-window settings.", FILENAME);
            object o;
            int retVal = LoadFromDisk(out o, _windowsSettingsPath);
            // A file holding another type gives null with code 0, which the wireless handler
            // checks for.
            windowSettings = o as IConnectWirelessWindowSettings;
            return retVal;
        }

        #endregion

        #region private methods

        private void VerifyThatPathExists()
        {
            try
            {
                // Directory.Exists is given the favorites file path, which is not a directory, so
                // CreateDirectory runs on every call; it does nothing when the folder already
                // exists. Errors are ignored here and surface later when the file is opened.
                if (!Directory.Exists(_favoritesPath))
                    Directory.CreateDirectory(_path);
            }
            catch (Exception)
            {
            }
        }

        private int SaveToDisk(object o, string path)
        {
            Monitor.Enter(LockObject);
            try
            {
                VerifyThatPathExists();

                Stream stream = null;
                try
                {
                    IFormatter formatter = new BinaryFormatter();
                    // FileMode.Create replaces any existing file, and FileShare.None keeps other
                    // handles out while writing.
                    stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None);
                    formatter.Serialize(stream, o);
                    stream.Flush();
                }
                catch (Exception)
                {
                    // A serialization or I/O failure returns -1; the finally blocks still close
                    // the stream and release the lock.
                    return -1;
                }
                finally
                {
                    if (stream != null)
                        stream.Close();
                }
                return 0;
            }
            finally
            {
                Monitor.Exit(LockObject);
            }
        }

        public int LoadFromDisk(out object o, string path)
        {
            // Unlike in SaveToDisk, this check runs before the lock is taken.
            VerifyThatPathExists();

            Monitor.Enter(LockObject);
            try
            {
                Stream stream = null;
                try
                {
                    IFormatter formatter = new BinaryFormatter { Binder = new AllowedTypesBinder() };
                    // A missing file throws here and becomes -1 with o null, which is the normal
                    // result before anything has been saved.
                    stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None);
                    o = formatter.Deserialize(stream);
                }
                catch (Exception)
                {
                    o = null;
                    return -1;
                }
                finally
                {
                    if (stream != null)
                        stream.Close();
                }
                return 0;
            }
            finally
            {
                Monitor.Exit(LockObject);
            }
        }
        #endregion

        #region private types

        /// <summary>
        /// Restricts deserialization to the settings and favorites types of this program.
        /// </summary>
        private sealed class AllowedTypesBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Passing false makes GetType return null for unknown names instead of throwing.
                // Unknown and disallowed types therefore both end in the SerializationException
                // below, which LoadFromDisk turns into -1.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type != null && IsAllowed(type))
                    return type;
                throw new SerializationException("Unexpected type in settings file: " + typeName);
            }

            private static bool IsAllowed(Type type)
            {
                // Arrays and List<T> are judged by their element type. Example:
                // List<FavoriteVciData> passes if that type lives in one of the two allowed
                // assemblies. A Dictionary<string, string> is rejected, because it is neither a
                // List<> nor from those assemblies.
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                    return IsAllowed(type.GetGenericArguments()[0]);
                return type.IsPrimitive || type.IsEnum || type == typeof(string)
                    || type.Assembly == typeof(ConnectWirelessResourceHandler).Assembly
                    || type.Assembly == typeof(IFavoriteVciData).Assembly;
            }
        }

        #endregion

        #region private constants
        private const string FILENAME = "ConnectWirelessResourceHandler";
        #endregion
    }
}
