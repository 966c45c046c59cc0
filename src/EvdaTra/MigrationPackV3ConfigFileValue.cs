namespace EvdaTra
{
    /// <summary>
    /// A configuration file used by iC|Time and versions below 9.50 of iC|Time Accounting
    /// </summary>
    public class MigrationPackV3ConfigFileValue
    {
        /// <summary>
        /// Initializes a file name configuration setting from a migration package
        /// </summary>
        /// <param name="fileName">The setting's file name</param>
        public MigrationPackV3ConfigFileValue(string fileName)
        {
            // The file name is stored as given; null prints as empty quotes in ToString.
            this.FileName = fileName;
        }

        /// <summary>
        /// The file name of the setting
        /// </summary>
        public string FileName { get; }

        /// <inheritdoc />
        public override string ToString()
        {
            return $"File name = '{this.FileName}'";
        }
    }
}
