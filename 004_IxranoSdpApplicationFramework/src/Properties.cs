/*
 * Wraps the appSettings section of an XML configuration file at a given path, reading values as
 * strings or booleans and writing them back to disk. The constructor can first create a skeleton
 * file, then opens it through ConfigurationManager and caches the resulting Configuration in a
 * static dictionary keyed by full path. Later instances for the same path reuse that object and
 * see each other's in-memory changes. Reads and writes lock on a per-instance object, and each
 * write saves the file at once.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;

namespace Ixrano.Sdp.ApplicationFramework
{
    public class Properties
    {
        private readonly object _configFileLock = new object();
        /// <summary>
        /// Shared by every instance and keyed by the combined path string as passed, so two
        /// spellings of the same file get separate entries.
        /// </summary>
        private static readonly Dictionary<string, Configuration> _configs = new Dictionary<string, Configuration>();
        private readonly AppSettingsSection _appSettings;
        private readonly System.Configuration.Configuration _config;
        /// <summary>
        /// When false, the constructor never creates the file and SetPropertyValue drops keys that
        /// are not already present.
        /// </summary>
        private readonly bool _createFileAndPropertiesIfNotExists;

        public Properties(string filePath, string filename, bool createFileAndPropertiesIfNotExists)
        {
            string filenameWithFullpath = Path.Combine(filePath, filename);
            _createFileAndPropertiesIfNotExists = createFileAndPropertiesIfNotExists;
            // Creation happens before opening, so a new file already holds the empty appSettings
            // skeleton when it is loaded below.
            if (createFileAndPropertiesIfNotExists && !File.Exists(filenameWithFullpath))
            {
                CreateEmptyConfigFile(filenameWithFullpath);
            }

            if (_configs.ContainsKey(filenameWithFullpath))
            {
                _config = _configs[filenameWithFullpath];
                _appSettings = _config.AppSettings;
                return;
            }

            var fileMap = new ExeConfigurationFileMap
            {
                ExeConfigFilename = filenameWithFullpath
            };
            _config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
            _appSettings = _config.AppSettings;
            _configs.Add(filenameWithFullpath, _config);
        }

        public AppSettingsSection AppSettings
        {
            get { return _appSettings; }
        }

        public string Setting(string key)
        {
            lock (_configFileLock)
            {
                if (AppSettings.Settings[key] != null)
                {
                    return AppSettings.Settings[key].Value;
                }
                // A missing key reads as an empty string, so callers cannot tell an absent key
                // from an empty value.
                return string.Empty;
            }
        }
        public bool IsTrue(string key)
        {
            lock (_configFileLock)
            {
                string configValue = string.Empty;
                KeyValueConfigurationElement configElement = AppSettings.Settings[key];
                if (configElement != null)
                {
                    // The comparison ignores case: "True" or "TRUE" give true, while "yes", "1" or
                    // a missing key give false.
                    configValue = configElement.Value.ToLower();
                    return configValue == "true";
                }
                return false;
            }
        }
        public void SetPropertyValue(string key, string value)
        {
            lock (_configFileLock)
            {
                KeyValueConfigurationElement settingToChange = AppSettings.Settings[key];
                if (settingToChange == null)
                {
                    // Without the create flag an unknown key is ignored and nothing is saved.
                    if (!_createFileAndPropertiesIfNotExists) return;
                    AppSettings.Settings.Add(new KeyValueConfigurationElement(key, value));
                }
                else if (settingToChange.Value != value)
                {
                    AppSettings.Settings[key].Value = value;
                }

                // Saves on every call that reaches here, even when the value was already equal;
                // Modified mode writes only changed sections.
                _config.Save(ConfigurationSaveMode.Modified);

            }

        }


        /// <summary>
        /// Writes a minimal configuration document with an empty appSettings element; File.Create
        /// throws if the target folder does not exist.
        /// </summary>
        private void CreateEmptyConfigFile(string filePath)
        {

            FileStream fileStream = File.Create(filePath);
            var defaultTextWriterStream = new StreamWriter(fileStream);
            defaultTextWriterStream.WriteLine("<?xml version='1.0' encoding='utf-8'?>");
            defaultTextWriterStream.WriteLine("<configuration>");
            defaultTextWriterStream.WriteLine("<appSettings>");
            defaultTextWriterStream.WriteLine("</appSettings>");
            defaultTextWriterStream.WriteLine("</configuration>");
            defaultTextWriterStream.Flush();
            defaultTextWriterStream.Close();

        }

    }
}
