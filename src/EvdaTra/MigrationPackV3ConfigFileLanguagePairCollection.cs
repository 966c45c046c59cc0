using System.Collections.Generic;
using System.Linq;

namespace EvdaTra
{
    /// <summary>
    /// A configuration setting with a collection of language pairs in a configuration file used by iC|Time and versions below 9.50 of iC|Time Accounting
    /// </summary>
    public class MigrationPackV3ConfigFileLanguagePairCollection : IMigrationPackConfigSetting
    {
        /// <summary>
        /// Creates a new configuration setting for a file
        /// </summary>
        /// <param name="id">The ID of the setting as defined within the migration package</param>
        public MigrationPackV3ConfigFileLanguagePairCollection(string id)
        {
            // This setting carries only its ID; the language pairs themselves come back as a
            // collection of values, each naming a section.
            this.Id = id;
        }

        /// <inheritdoc />
        public MigrationPackConfigParameterType SettingType => MigrationPackConfigParameterType.V3ConfigFileLanguagePairCollection;

        /// <inheritdoc />
        public string Id { get; }

        /// <inheritdoc />
        public override string ToString()
        {
            return $"Setting {this.SettingType}";
        }
    }


    /// <summary>
    /// A value for a configuration setting a language pair in a configuration file used by iC|Time and versions below 9.50 of iC|Time Accounting
    /// </summary>
    public class MigrationPackV3ConfigFileLanguagePairCollectionValue
    {
        /// <summary>
        /// Initializes a new instance
        /// </summary>
        /// <param name="languagePairSectionName">The name of the section where the language pair's settings are to be found</param>
        public MigrationPackV3ConfigFileLanguagePairCollectionValue(string languagePairSectionName)
        {
            // Each language pair is named only by its section, so its settings must be read from
            // that section of the configuration file.
            this.LanguagePairSectionName = languagePairSectionName;
        }

        /// <summary>
        /// The name of the section where the language pair's settings are to be found
        /// </summary>
        public string LanguagePairSectionName { get; }

        /// <inheritdoc />
        public override string ToString()
        {
            // A null section name gives empty text after the quote, because string concatenation
            // treats null as empty.
            return "Language pair section '" + this.LanguagePairSectionName + "'";
        }
    }

    /// <summary>
    /// Values of language pairs in a configuration file used by iC|Time and versions below 9.50 of iC|Time Accounting
    /// </summary>
    public class MigrationPackV3ConfigFileLanguagePairCollectionValues
    {
        /// <summary>
        /// The list is kept by reference, not copied; its order is the order the pairs print in.
        /// </summary>
        public MigrationPackV3ConfigFileLanguagePairCollectionValues(IList<MigrationPackV3ConfigFileLanguagePairCollectionValue> values)
        {
            this.Values = values;
        }

        /// <summary>
        /// Each entry names one language pair section; an empty list means the file defines no
        /// pairs.
        /// </summary>
        public IList<MigrationPackV3ConfigFileLanguagePairCollectionValue> Values { get; }

        /// <inheritdoc />
        public override string ToString()
        {
            // Entries are joined with their own ToString; an empty list gives an empty string, and
            // a null entry adds an empty piece between separators.
            return string.Join("; ", this.Values);
        }
    }
}
