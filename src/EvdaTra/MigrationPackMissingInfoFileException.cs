using System;

namespace EvdaTra
{
    /// <summary>
    /// An exception that is thrown when a migration package does not contain the required information file
    /// </summary>
    public class MigrationPackMissingInfoFileException: Exception
    {
        /// <summary>
        /// Initializes a new instance
        /// </summary>
        public MigrationPackMissingInfoFileException()
        {

        }
    }
}
