using Microsoft.Win32;

namespace EvdaTra
{
    /// <summary>
    /// A registry setting defined by a migration pack as a normal setting in the way the settings are configured for version 9.50 and higher
    /// of the iC|Time Accounting tool
    /// </summary>
    public class MigrationPackRegistryNormalSetting: IMigrationPackConfigSetting
    {
        /// <summary>
        /// Creates a new configuration setting of a known type
        /// </summary>
        /// <param name="id">The ID of the setting as defined in the migration pack</param>
        /// <param name="name">The name of the setting</param>
        /// <param name="type">The type of the setting</param>
        /// <param name="relativeRegistryPath">The path to the registry location of the value for the setting, relative to the path defined by <paramref name="rootRegistryPath"/></param>
        /// <param name="rootRegistryPath">A setting that indicates the appropriate value for the path, under the specific Windows registry hive key (which will be initialized),
        /// where the setting is stored</param>
        /// <param name="rootHive">The root registry hive under which the values of the setting are stored</param>
        public MigrationPackRegistryNormalSetting(string id, string name, RegistryValueKind type, string relativeRegistryPath, MigrationPackRegistryRootPath rootRegistryPath, RegistryHive rootHive)
        {
            // All arguments are stored as given with no validation; null names or paths surface
            // only when the setting is used.
            this.Id = id;
            this.Name = name;
            this.Type = type;
            this.RelativeRegistryPath = relativeRegistryPath;
            // The registry path is split in two: the root path picks the base location under the
            // hive, and the relative path is appended to it.
            this.RootRegistryPath = rootRegistryPath;
            this.RootHive = rootHive;
        }

        /// <summary>
        /// The path to the registry location of the value for the setting, relative to the path defined by <see cref="RootRegistryPath"/>
        /// </summary>
        public string RelativeRegistryPath { get; }

        /// <summary>
        /// A setting that indicates the appropriate value for the path (under the applicable Windows registry hive key) where the value for the setting is stored
        /// </summary>
        public MigrationPackRegistryRootPath RootRegistryPath { get; }

        /// <summary>
        /// The name of the setting
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The data type of the setting
        /// </summary>
        public RegistryValueKind Type { get; }

        /// <summary>
        /// The root registry hive under which the values of the setting are stored
        /// </summary>
        public RegistryHive RootHive { get; }

        /// <inheritdoc />
        public MigrationPackConfigParameterType SettingType => MigrationPackConfigParameterType.RegistryValueNormal;

        /// <inheritdoc />
        public string Id { get; }

        /// <inheritdoc />
        public override string ToString()
        {
            // Meant for logging only; the root path prints through its own ToString, and the value
            // kind prints by enum name, such as DWord.
            return $"Setting {this.SettingType} - Name: '{this.Name}', root hive: '{this.RootHive}', root registry path: '{this.RootRegistryPath}', relative path: '{this.RelativeRegistryPath}', value type: '{this.Type}'";
        }
    }
}
