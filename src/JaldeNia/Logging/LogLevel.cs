/*
 * The severity or outcome written with each log line; the exception handler logs with Error.
 */
namespace JaldeNia.Logging
{
    public enum LogLevel
    {
        Message,
        Error,
        Warning,
        Completed,
        Aborted,
    }
}
