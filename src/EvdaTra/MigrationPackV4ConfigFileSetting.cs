namespace EvdaTra
{
    /// <summary>
    /// A configuration setting in a configuration file used by iC|Time and versions below 9.50 of iC|Time Accounting
    /// in the way a migration pack defines the setting as of version 9.50 and higher of iC|Time Accounting 
    /// </summary>
    public class MigrationPackV4ConfigFileSetting : IMigrationPackConfigSetting
    {
        /// <summary>
        /// Creates a new configuration setting for a V9.5 and higher configuration file
        /// </summary>
        /// <param name="id">The ID of the setting as defined within the migration package</param>
        /// <param name="name">The name of the setting</param>
        public MigrationPackV4ConfigFileSetting(string id, string name)
        {
            // Unlike the older file setting, there is no section name here; the setting is
            // identified by its name alone.
            this.Id = id;
            this.Name = name;
        }

        /// <summary>
        /// The name of the setting
        /// </summary>
        public string Name { get; }

        /// <inheritdoc />
        public MigrationPackConfigParameterType SettingType => MigrationPackConfigParameterType.V4ConfigFileSetting;

        /// <inheritdoc />
        public string Id { get; }

        /// <inheritdoc />
        public override string ToString()
        {
            // For logging only; it prints the setting type and name.
            return $"Setting {this.SettingType} - Setting name: '{this.Name}'";
        }
    }
}
