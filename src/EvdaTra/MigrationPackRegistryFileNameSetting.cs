using System;
using Microsoft.Win32;

namespace EvdaTra
{
    /// <summary>
    /// Represents a setting from the migration pack defining registry values that store relative
    /// file path with .xml metadata.
    /// :%BASE_NAME%[:%FILE_NAME%] -> :%BASE_NAME%[:%FILE_NAME%] (binary data)
    /// </summary>
    public class MigrationPackRegistryFileNameSetting : IMigrationPackConfigSetting
    {
        public MigrationPackRegistryFileNameSetting(string id, string baseName, RegistryValueKind type, string relativeRegistryPath, MigrationPackRegistryRootPath rootRegistryPath, RegistryHive rootHive)
        {
            Id = id;
            BaseName = baseName;
            Type = type;
            RelativeRegistryPath = relativeRegistryPath;
            RootRegistryPath = rootRegistryPath;
            RootHive = rootHive;
        }

        /// <summary>
        /// After combining with <see cref="RootRegistryPath"/>, gets the relative registry path for settings.
        /// Values are values of the referenced keys, which contain binary metadata of files.
        /// </summary>
        public string RelativeRegistryPath { get; }

        /// <summary>
        /// Gets the root registry path for settings referenced by <see cref="RelativeRegistryPath"/> path.
        /// </summary>
        public MigrationPackRegistryRootPath RootRegistryPath { get; }

        /// <summary>
        /// Gets the name of base registry value; the matching values are named "%BASE_NAME%[%FILE_NAME%]".
        /// </summary>
        public string BaseName { get; }

        /// <summary>
        /// Gets the value of setting type.
        /// </summary>
        public RegistryValueKind Type { get; }

        /// <summary>
        /// Gets a registry root hive of the setting. Registry path part of this setting is combination of <see cref="RootRegistryPath"/> and <see cref="RelativeRegistryPath"/>.
        /// </summary>
        public RegistryHive RootHive { get; }

        public MigrationPackConfigParameterType SettingType => MigrationPackConfigParameterType.RegistryFileNameCollection;

        public string Id { get; }
        
        public override string ToString()
        {
            return $"Setting {SettingType} - Base name: '{BaseName}', root hive: '{RootHive}', root registry path: '{RootRegistryPath}', relative path: '{RelativeRegistryPath}', value type: '{Type}'";
        }
    }
}
