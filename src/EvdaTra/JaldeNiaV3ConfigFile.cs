/*
 * Holds the settings and language pair sections of a JaldeNia.cfg in memory, in the order they
 * were added. The reader fills one from a file, and the pack writer builds one from a pack's
 * values. Get, update and delete all find a setting through one case-insensitive search on its
 * section and name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvdaTra
{
    /// <summary>
    /// The contents of JaldeNia.cfg: the settings of its [Main] section and the language pair
    /// sections, each kept as its raw lines.
    /// </summary>
    public class JaldeNiaV3ConfigFile
    {
        /// <summary>
        /// The reader compares each section header with this name, ignoring case, to tell the
        /// settings section from the language pair sections.
        /// </summary>
        public const string MainSectionName = "Main";

        private readonly List<Setting> _settings = new List<Setting>();
        private readonly List<LanguagePairSection> _languagePairSections = new List<LanguagePairSection>();

        public IReadOnlyList<Setting> Settings
        {
            get { return _settings; }
        }

        public IReadOnlyList<LanguagePairSection> LanguagePairSections
        {
            get { return _languagePairSections; }
        }

        /// <summary>
        /// Section and setting names are matched ignoring case; null when there is no such setting.
        /// </summary>
        public string GetSettingValue(string sectionName, string name)
        {
            return FindSetting(sectionName, name)?.Value;
        }

        /// <summary>
        /// Adds without looking for an existing setting of the same section and name, so duplicates
        /// can occur; lookups then find only the first of them.
        /// </summary>
        public void AddSetting(string sectionName, string name, string value)
        {
            _settings.Add(new Setting(sectionName, name, value));
        }

        /// <summary>
        /// Throws InvalidOperationException when no setting matches, so a setting must be added
        /// before it can be updated.
        /// </summary>
        public void UpdateSetting(string sectionName, string name, string value)
        {
            var setting = FindSetting(sectionName, name);
            if (setting == null)
            {
                throw new InvalidOperationException($"No setting '{name}' in section '{sectionName}'.");
            }
            setting.Value = value;
        }

        /// <summary>
        /// Removes only the first match; a setting that isn't there is ignored.
        /// </summary>
        public void DeleteSetting(string sectionName, string name)
        {
            var setting = FindSetting(sectionName, name);
            if (setting != null)
            {
                _settings.Remove(setting);
            }
        }

        public void AddLanguagePairSection(string name, string contents)
        {
            _languagePairSections.Add(new LanguagePairSection(name, contents));
        }

        public void ClearLanguagePairSections()
        {
            _languagePairSections.Clear();
        }

        /// <summary>
        /// Scans the list in order and compares both names with OrdinalIgnoreCase, so "main"/"Key"
        /// finds a setting stored as "Main"/"KEY". Returns the first match, or null when none
        /// matches.
        /// </summary>
        private Setting FindSetting(string sectionName, string name)
        {
            return _settings.FirstOrDefault(s => string.Equals(s.SectionName, sectionName, StringComparison.OrdinalIgnoreCase)
                && string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public class Setting
        {
            public Setting(string sectionName, string name, string value)
            {
                SectionName = sectionName;
                Name = name;
                Value = value;
            }

            public string SectionName { get; }

            public string Name { get; }

            /// <summary>
            /// Value is the only mutable part of a setting; UpdateSetting changes it in place.
            /// </summary>
            public string Value { get; set; }
        }

        public class LanguagePairSection
        {
            public LanguagePairSection(string name, string contents)
            {
                Name = name;
                Contents = contents;
            }

            public string Name { get; }

            /// <summary>
            /// The section's lines as they stand in the file, without its header.
            /// </summary>
            public string Contents { get; }
        }
    }
}
