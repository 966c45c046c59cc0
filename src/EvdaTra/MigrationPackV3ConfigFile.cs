namespace EvdaTra
{
    /// <summary>
    /// A configuration file used by iC|Time and versions below 9.50 of iC|Time Accounting
    /// </summary>
    public class MigrationPackV3ConfigFile : IMigrationPackConfigSetting
    {
        /// <summary>
        /// Initializes a new configuration file
        /// </summary>
        /// <param name="id">The ID of the setting as defined within the migration package</param>
        /// <param name="relativeFilePath">The relative path to the file</param>
        /// <param name="rootFolder">The value of the root folder where the file is located that is to be created</param>
        public MigrationPackV3ConfigFile(string id, string relativeFilePath, MigrationPackFileRootFolder rootFolder)
        {
            // The path is stored unchecked; it is resolved against the chosen root folder rather
            // than used as an absolute path.
            this.Id = id;
            this.RelativeFilePath = relativeFilePath;
            // The root folder is a symbolic choice of base location, so the same pack can be
            // applied on machines with different folder layouts.
            this.RootFolder = rootFolder;
        }

        /// <summary>
        /// The relative path to the file
        /// </summary>
        public string RelativeFilePath { get; }

        /// <summary>
        /// The value of the root folder where the file is located that is to be created
        /// </summary>
        public MigrationPackFileRootFolder RootFolder { get; }

        /// <inheritdoc />
        public MigrationPackConfigParameterType SettingType => MigrationPackConfigParameterType.V3ConfigFile;

        /// <inheritdoc />
        public string Id { get; }

        /// <inheritdoc />
        public override string ToString()
        {
            // For logging only; the root folder prints through its own ToString.
            return $"Setting {this.SettingType} - Relative file path: '{this.RelativeFilePath}', root folder: '{this.RootFolder}'";
        }
    }
}
