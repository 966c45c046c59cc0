using Microsoft.Win32;

namespace EvdaTra
{
    /// <summary>
    /// A registry setting defined by a migration pack as a sequenced setting in the way the settings are configured for version 9.50 and higher
    /// of the iC|Time Accounting tool
    /// </summary>
    public class MigrationPackRegistrySequenceSetting : IMigrationPackConfigSetting
    {
        /// <summary>
        /// Creates a new sequenced registry setting
        /// </summary>
        /// <param name="id">The ID of the setting as defined in the migration pack</param>
        /// <param name="baseName">The base name of the setting (the setting's name when <paramref name="sequenceMask"/> is null or does not have the applicable {0} item)</param>
        /// <param name="sequenceMask">The sequence mask</param>
        /// <param name="type">The registry value type of the setting</param>
        /// <param name="relativeRegistryPath">The path to the registry location of the value for the setting, relative to the path defined by <paramref name="rootRegistryPath"/></param>
        /// <param name="rootRegistryPath">A setting that indicates the appropriate value for the path, under the specific Windows registry hive key (which will be initialized),
        /// where the setting is stored</param>
        /// <param name="rootHive">The root registry hive under which the values of the setting are stored</param>
        public MigrationPackRegistrySequenceSetting(string id, string baseName, string sequenceMask, RegistryValueKind type, string relativeRegistryPath,
            MigrationPackRegistryRootPath rootRegistryPath, RegistryHive rootHive)
        {
            // No argument is checked here; a null or empty mask is allowed and means the base name
            // is used as it stands.
            this.Id = id;
            this.BaseName = baseName;
            // The mask carries a {0} item that the numbered position goes into to give each value
            // name; without that item every entry resolves to the base name.
            this.SequenceMask = sequenceMask;
            this.Type = type;
            this.RelativeRegistryPath = relativeRegistryPath;
            this.RootRegistryPath = rootRegistryPath;
            // The hive, root path and relative path together locate the key that holds all the
            // numbered values of this one setting.
            this.RootHive = rootHive;
        }

        /// <summary>
        /// The path to the registry location of the value for the setting, relative to the path defined by <see cref="RootRegistryPath"/>
        /// </summary>
        public string RelativeRegistryPath { get; }

        /// <summary>
        /// A setting that indicates the appropriate value for the path (under the applicable Windows registry hive key) where the values for the setting are stored
        /// </summary>
        public MigrationPackRegistryRootPath RootRegistryPath { get; }


        /// <summary>
        /// The base name of the setting (the setting's name when <see cref="SequenceMask"/> is null or does not have the applicable {0} item)
        /// </summary>
        public string BaseName { get; }

        /// <summary>
        /// The sequence mask
        /// </summary>
        public string SequenceMask { get; }

        /// <summary>
        /// The data type of the setting
        /// </summary>
        public RegistryValueKind Type { get; }

        /// <summary>
        /// The root registry hive under which the values of the setting are stored
        /// </summary>
        public RegistryHive RootHive { get; }

        /// <inheritdoc />
        public MigrationPackConfigParameterType SettingType => MigrationPackConfigParameterType.RegistryValueSequence;

        /// <inheritdoc />
        public string Id { get; }

        /// <inheritdoc />
        public override string ToString()
        {
            // For diagnostics only; a null mask prints as empty quotes, the same as an empty mask.
            return $"Setting {this.SettingType} - Base name: '{this.BaseName}', Sequence mask: '{this.SequenceMask}', root hive: '{this.RootHive}', root registry path: '{this.RootRegistryPath}', relative path: '{this.RelativeRegistryPath}', value type: '{this.Type}'";
        }
    }
}
