using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace EvdaTra
{
    /// <summary>
    /// Represents an object storing data stored in the migration pack.
    /// It is a mapping of existing setting IDs to values from the migrated environment.
    /// </summary>
    public class MigrationPack
    {
        /// <summary>
        /// Keys are compared using the setting objects' own equality.
        /// </summary>
        private Dictionary<IMigrationPackConfigSetting, object> _settings = new Dictionary<IMigrationPackConfigSetting, object>();
        private HashSet<MigratedTool> _tools;

        /// <summary>
        /// List of pairs - setting -> value
        /// </summary>
        public ReadOnlyDictionary<IMigrationPackConfigSetting, object> Settings => new ReadOnlyDictionary<IMigrationPackConfigSetting, object>(_settings);

        /// <summary>
        /// When storing and reading data from the migration pack, for some settings it is possible that 
        /// file names (or subfolder names) differ from those that are written in the schema. 
        /// This dictionary maps, per setting ID, storage file names from the schema (so when adding/reading values,
        /// the used name matches the placeholder in the schema) to actual values in the pack.
        /// It allows for having i.e. files atl1.dic .. atl5.dic in migration pack even though the schema accepts only
        /// atl.dic as file name.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> _storageFileNameMappings;

        public void AddFileStorageMapping(string settingId, string defaultFileName, string actualFileName)
        {
            if (string.IsNullOrEmpty(defaultFileName))
            {
                throw new ArgumentNullException("defaultFileName");
            }

            // An empty actual name adds no mapping, so GetStorageFileName keeps returning the
            // default name for this setting.
            if (string.IsNullOrEmpty(actualFileName))
            {
                return;
            }

            // The outer map compares setting IDs ordinally (case-sensitive), while file names
            // inside each setting's map are case-insensitive.
            if (_storageFileNameMappings == null)
            {
                _storageFileNameMappings = new Dictionary<string, Dictionary<string, string>>(StringComparer.Ordinal);
                _storageFileNameMappings.Add(settingId, new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { defaultFileName, actualFileName } });
                return;
            }

            Dictionary<string, string> mapping;
            if (_storageFileNameMappings.TryGetValue(settingId, out mapping))
            {
                // A second mapping for the same default file name under one setting throws,
                // because Dictionary.Add rejects duplicate keys. Default names are compared
                // case-insensitively, so "atl.dic" and "ATL.DIC" count as the same key.
                mapping.Add(defaultFileName, actualFileName);
                return;
            }

            _storageFileNameMappings.Add(settingId, new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { defaultFileName, actualFileName } });
        }

        public string GetStorageFileName(string settingId, string defaultFileName)
        {
            if (string.IsNullOrEmpty(defaultFileName))
            {
                throw new ArgumentNullException("defaultFileName");
            }

            if (_storageFileNameMappings == null)
            {
                return defaultFileName;
            }

            Dictionary<string, string> mapping;
            string actualFileName;

            // A lookup with an unknown setting ID or an unmapped file name falls back to the
            // default name, so callers always get a usable name.
            if (_storageFileNameMappings.TryGetValue(settingId, out mapping) && mapping.TryGetValue(defaultFileName, out actualFileName))
            {
                return actualFileName;
            }

            return defaultFileName;
        }

        /// <summary>
        /// When no set has been assigned, each read returns a new empty set that is not stored, so
        /// items added to it are not kept. Assign a set to Tools to keep one.
        /// </summary>
        public HashSet<MigratedTool> Tools { get => _tools ?? new HashSet<MigratedTool>(); set => _tools = value; }

        public void AddSettingValue(IMigrationPackConfigSetting configSetting, object value)
        {
            if (configSetting == null)
            {
                throw new ArgumentNullException("configSetting");
            }

            // The first value added for a setting wins, and later values for the same setting are
            // silently ignored.
            if (HasSetting(configSetting))
            {
                return;
            }

            _settings.Add(configSetting, value);
        }

        public object GetSettingValue(IMigrationPackConfigSetting configSetting)
        {
            if (configSetting == null)
            {
                throw new ArgumentNullException("configSetting");
            }

            if (!HasSetting(configSetting))
            {
                // Callers should check HasSetting first, because a missing setting throws here
                // instead of returning null. A stored value may itself be null.
                throw new ArgumentException("Parameter does not exist.");
            }

            return _settings[configSetting];
        }

        public bool HasSetting(IMigrationPackConfigSetting configSetting)
        {
            if (configSetting == null)
            {
                throw new ArgumentNullException("configSetting");
            }

            return _settings.ContainsKey(configSetting);
        }

        public void Debug()
        {
            foreach (var kvp in _settings)
            {
            }
        }

        
    }
}
