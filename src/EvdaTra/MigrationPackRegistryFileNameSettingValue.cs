namespace EvdaTra
{
    /// <summary>
    /// The value of a registry setting defined by a package, when the value for the setting is to be found in a specific file
    /// </summary>
    public class MigrationPackRegistryFileNameSettingValue
    {
        /// <summary>
        /// Creates a new value
        /// </summary>
        /// <param name="fileName">The name (relative to the migration pack location) of the file where the value for the setting is to be found </param>
        /// <param name="value">The actual value of the setting</param>
        public MigrationPackRegistryFileNameSettingValue(string fileName, object value)
        {
            // The file name is stored as given, with no check for null, empty or rooted paths; it
            // is meant to be relative to the migration pack location.
            this.FileName = fileName;
            this.Value = value;
        }

        /// <summary>
        /// The name (relative to the migration pack location) of the file where the value for the setting is to be found
        /// </summary>
        public string FileName { get; }

        /// <summary>
        /// The actual value of the setting
        /// </summary>
        public object Value { get; }

        /// <inheritdoc />
        public override string ToString()
        {
            // A null value shows as NULL in quotes, so a null and the literal text "NULL" read the
            // same in logs.
            return $"File name '{this.FileName}' = '{(this.Value is null ? "NULL" : this.Value)}'";
        }
    }
}
