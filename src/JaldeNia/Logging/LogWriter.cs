using System;
using System.IO;

namespace JaldeNia.Logging
{
    /// <summary>
    /// Appends logs, one line each, to JaldeNia\JaldeNia.log in the user's application data folder.
    /// </summary>
    public class LogWriter
    {
        private static readonly LogWriter _instance = new LogWriter();
        private readonly object _lock = new object();

        private LogWriter()
        {
        }

        public static LogWriter Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Never throws: a log that can't be written is lost.
        /// </summary>
        public void WriteToLog(string message, LogLevel level)
        {
            var log = new Log(message, level);
            try
            {
                var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "JaldeNia");
                lock (_lock)
                {
                    Directory.CreateDirectory(folder);
                    File.AppendAllText(Path.Combine(folder, "JaldeNia.log"),
                        string.Format("{0} {1} [{2}] {3}{4}", log.LogDate, log.LogTime, log.Level, log.Message, Environment.NewLine));
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
