using System;
using System.Collections.Generic;
using System.Linq;
using TenTec.Windows.iGridLib;

namespace EvdaTra
{
    /// <summary>
    /// Should provide an interface to loading and saving JaldeNia .config file formats.
    /// </summary>
    public class JaldeNiaV4ConfigFile
    {
		
		/// <summary>
        /// Returns a list of all the Settings, so the caller can know what is in this file.
        /// </summary>
        public IReadOnlyList<Setting> Settings
        {
            // Builds a fresh copy on every call, so callers can't change the collection through it
            // and repeated access costs a copy each time.
            get { return _settings.Values.ToList(); }
        }

        /// <summary>
        /// Returns the requested Setting value, or null if the name is not found.
        /// </summary>
        public string GetSettingValue(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            Setting value;
            // The lookup ignores case, so "Name" and "name" find the same setting.
            return _settings.TryGetValue(name, out value) ? value.Value : null;
        }

        /// <summary>
        /// Sets the value of an existing setting with the name provided.  New settings are added
        /// to the collection.
        /// </summary>
        public Setting SetSetting(string name, string value)
        {
            // Argument validation
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            Setting exisitingSetting;
            // A case-insensitive match updates the existing entry, which keeps its first spelling
            // of the name; later duplicates in a file overwrite the value rather than adding a
            // setting.
            if (_settings.TryGetValue(name, out exisitingSetting))
            {
                // Setting already exists, simply update the existing key
                if (exisitingSetting.Value != value)
                {
                    exisitingSetting.Value = value;
                }
                return exisitingSetting;
            }

            // New setting.  As this is a dictionary there is no order of insertion.
            Setting newSetting = new Setting(name, value);
            this._settings.Add(name, newSetting);
            return newSetting;
        }

        /// <summary>
        /// Removes an existing setting from this collection.  If not found, simply does nothing.
        /// </summary>
        public void DeleteSetting(string name)
        {
            // Argument validation
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            // A missing name is not an error; the call does nothing either way.
            if (_settings.Count == 0)
            {
                // Nothing to do, all done
                return;
            }

            // Remove the item if it is there.
            if (_settings.ContainsKey(name))
            {
                _settings.Remove(name);
            }
        }

        public class Setting
        {
			public Setting(string name, string value)
            {
                if (string.IsNullOrEmpty(name))
                {
                    throw new ArgumentNullException("name");
                }

                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this.Name = name;
                this.Value = value;
            }

			/// <summary>
			/// Read-only so the name can't drift from its dictionary key.
			/// </summary>
			public string Name { get; }

            public string Value { get; set; }
        }

        /// <summary>
        /// OrdinalIgnoreCase makes names unique regardless of case, without culture rules.
        /// </summary>
        private Dictionary<string, Setting> _settings =   new Dictionary<string, Setting>(StringComparer.OrdinalIgnoreCase);
    }
}
