namespace EvdaTra
{
    /// <summary>
    /// The value of a setting in a configuration file used by iC|Time and versions below 9.50 of iC|Time Accounting
    /// in the way a migration pack defines the setting as of version 9.50 and higher of iC|Time Accounting 
    /// </summary>
    public class MigrationPackV4ConfigFileSettingValue
    {
        /// <summary>
        /// Initializes a new instance
        /// </summary>
        /// <param name="value">The setting's value</param>
        public MigrationPackV4ConfigFileSettingValue(string value)
        {
            // The value is kept as raw text; any parsing into another type happens elsewhere.
            this.Value = value;
        }

        /// <summary>
        /// The value of the setting
        /// </summary>
        public string Value { get; }

        /// <inheritdoc />
        public override string ToString()
        {
            // Null concatenates as empty, so a null value and an empty value cannot be told apart
            // in this output.
            return "Value = '" + this.Value + "'";
        }
    }
}
