namespace EvdaTra
{
    /// <summary>
    /// The value of a registry configuration setting in the way the value of the setting is defined by a migration pack (normal setting style)
    /// </summary>
    public class MigrationPackRegistryNormalSettingValue
    {
        /// <summary>
        /// Creates a new configuration setting of a known type
        /// </summary>
        /// <param name="value">The value of the setting</param>
        public MigrationPackRegistryNormalSettingValue(object value)
        {
            // The value is kept as a plain object, so the caller must give it the runtime type
            // that matches the setting's registry value kind.
            this.Value = value;
        }

        /// <summary>
        /// The actual value of the setting
        /// </summary>
        public object Value { get; }

        /// <inheritdoc />
        public override string ToString()
        {
            // A null value prints as NULL inside quotes, which looks the same as a string holding
            // "NULL".
            return $"'{(this.Value is null ? "NULL" : this.Value)}'";
        }
    }
}
