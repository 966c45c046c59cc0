namespace EvdaTra
{
    /// <summary>
    /// A configuration setting in a configuration file used by iC|Time and versions below 9.50 of iC|Time Accounting
    /// </summary>
    public class MigrationPackV3ConfigFileSetting : IMigrationPackConfigSetting
    {
        /// <summary>
        /// Creates a new configuration setting for a file
        /// </summary>
        /// <param name="id">The ID of the setting as defined within the migration package</param>
        /// <param name="name">The name of the setting</param>
        /// <param name="sectionName">The name of the section where the setting referred to by <paramref name="name"/> is located in the configuration file</param>
        public MigrationPackV3ConfigFileSetting(string id, string name, string sectionName)
        {
            // Arguments are stored in a different order from the parameter list, which does not
            // matter here, but keep name and section apart when editing.
            this.Id = id;
            // A setting is found by section and then by name, so the same name in two sections
            // means two different settings.
            this.SectionName = sectionName;
            this.Name = name;
        }

        /// <summary>
        /// The name of the section where the setting referred to by <see cref="Name"/>
        /// </summary>
        public string SectionName { get; }

        /// <summary>
        /// The name of the setting
        /// </summary>
        public string Name { get; }

        /// <inheritdoc />
        public MigrationPackConfigParameterType SettingType => MigrationPackConfigParameterType.V3ConfigFileSetting;

        /// <inheritdoc />
        public string Id { get; }

        /// <inheritdoc />
        public override string ToString()
        {
            // For diagnostics only; it shows both parts of the lookup key.
            return $"Setting {this.SettingType} - Section name: '{this.SectionName}', setting name: '{this.Name}'";
        }
    }
}
