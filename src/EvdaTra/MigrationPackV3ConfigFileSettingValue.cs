namespace EvdaTra
{
    /// <summary>
    /// The value of a setting in a configuration file used by iC|Time and versions below 9.50 of iC|Time Accounting
    /// </summary>
    public class MigrationPackV3ConfigFileSettingValue
    {
        /// <summary>
        /// Initializes a new instance
        /// </summary>
        /// <param name="value">The setting's value</param>
        public MigrationPackV3ConfigFileSettingValue(string value)
        {
            // Values from the configuration file stay as text; any type conversion is left to the
            // code that uses them.
            this.Value = value;
        }

        /// <summary>
        /// The value of the setting
        /// </summary>
        public string Value { get; }

        /// <inheritdoc />
        public override string ToString()
        {
            // Null concatenates as empty, so a missing value and an empty value print the same.
            return "Value = '" + this.Value + "'";
        }
    }
}
