namespace EvdaTra
{
    /// <summary>
    /// An exception that can be thrown while opening/reading contents of a migration pack
    /// </summary>
    public class MigrationPackReadingException: System.Exception
    {
        /// <summary>
        /// Initializes a new exception
        /// </summary>
        /// <param name="message">The exception message</param>
        public MigrationPackReadingException(string message): base(message)
        {

        }
    }
}
