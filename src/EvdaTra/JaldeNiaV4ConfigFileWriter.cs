/*
 * Writes the settings of a JaldeNiaV4ConfigFile as plain "name = value" lines, with no section
 * headers. The path overload creates or truncates the file and passes the stream to the stream
 * overload. That overload checks every setting and builds the full text in memory before writing
 * it in one call. Lines come out in whatever order the Settings property returns them.
 */
using System;
using System.IO;
using System.Text;
using TenTec.Windows.iGridLib;

namespace EvdaTra
{
    public class JaldeNiaV4ConfigFileWriter
    {

		#region Methods

        /// <summary>
        /// Writes the Setting name-value pairs to a file at the given path.
        /// </summary>
        public void Write(string filePath, JaldeNiaV4ConfigFile configFile)
        {
            // Argument validation
            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentNullException("filePath");
            if (configFile == null)
                throw new ArgumentNullException("configFile");

            using (FileStream stream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                Write(stream, configFile);
            }
        }

        /// <summary>
        /// Writes the Setting name-value pairs to a stream.
        /// </summary>
        public void Write(Stream stream, JaldeNiaV4ConfigFile configFile)
        {
            // Argument validation
            if (stream == null)
                throw new ArgumentNullException("stream");
            if (configFile == null)
                throw new ArgumentNullException("configFile");

            // Building all the text first means a setting that fails its checks throws before
            // anything is written to the stream.
            var textBuilder = new StringBuilder();
            foreach (var setting in configFile.Settings)
            {
                // Argument validation
                if (setting == null)
                {
                    throw new ArgumentNullException("setting");
                }

                AddSettingNameValuePairToBuilder(textBuilder, setting.Name, setting.Value);
            }

            // Disposing this writer also closes the caller's stream, and the text is encoded with
            // the StreamWriter default, UTF-8.
            using (var writer = new StreamWriter(stream))
            {
                writer.Write(textBuilder.ToString());
            }
        }

        #endregion

        #region Helpers

        private void AddSettingNameValuePairToBuilder(StringBuilder builder, string settingName,
            string settingValue)
        {
            // Argument validation
            if (builder == null)
            {
                throw new ArgumentNullException("builder");
            }

            // This check is stricter than SetSetting, which only rejects null or empty names, so a
            // stored name like "  " throws here.
            if (string.IsNullOrWhiteSpace(settingName))
            {
                throw new ArgumentNullException("settingName");
            }

            if (settingValue == null)
            {
                throw new ArgumentNullException("settingValue");
            }

            // The reader trims the spaces around "=", so "Port = 80" reads back as name Port and
            // value 80.
            builder.AppendLine(settingName + " = " + settingValue);
        }

        #endregion
    }
}
