/*
 * Parses a JaldeNia.cfg stream line by line into a JaldeNiaV3ConfigFile. It tracks the current
 * section name and, for a language pair section, a list of that section's raw lines. A language
 * pair section is stored only when the next header or the end of the stream closes it, so the
 * flush after the loop keeps the last section.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace EvdaTra
{
    /// <summary>
    /// Reads JaldeNia.cfg as JaldeNiaV3ConfigFileWriter writes it: UTF-16, the [Main] section's
    /// settings as Name=Value, every other section a language pair whose raw lines are its contents.
    /// </summary>
    public class JaldeNiaV3ConfigFileReader
    {
        public JaldeNiaV3ConfigFile Read(string filePath)
        {
            using (FileStream stream = File.OpenRead(filePath))
            {
                return Read(stream);
            }
        }

        public JaldeNiaV3ConfigFile Read(Stream stream)
        {
            var configFile = new JaldeNiaV3ConfigFile();
            string sectionName = null;
            List<string> sectionLines = null;

            // Encoding.Unicode is UTF-16 little endian; with detection on, a byte order mark in
            // the stream overrides it.
            using (var reader = new StreamReader(stream, Encoding.Unicode, true))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string trimmedLine = line.Trim();
                    // A trimmed line in brackets is a header: "[EN-DE]" gives the section name
                    // "EN-DE", and "[]" gives an empty name.
                    if (trimmedLine.StartsWith("[") && trimmedLine.EndsWith("]"))
                    {
                        AddLanguagePairSection(configFile, sectionName, sectionLines);
                        sectionName = trimmedLine.Substring(1, trimmedLine.Length - 2);
                        bool isMain = string.Equals(sectionName, JaldeNiaV3ConfigFile.MainSectionName, StringComparison.OrdinalIgnoreCase);
                        // A null line list marks the Main section, whose lines are parsed as
                        // settings instead of being kept raw.
                        sectionLines = isMain ? null : new List<string>();
                    }
                    else if (sectionLines != null)
                    {
                        sectionLines.Add(line);
                    }
                    else if (sectionName != null)
                    {
                        // Lines before any header, lines without "=" and lines starting with "="
                        // are dropped. "Key=a=b" gives the name "Key" and the value "a=b", neither
                        // of them trimmed.
                        int posEquals = line.IndexOf('=');
                        if (posEquals > 0)
                        {
                            configFile.AddSetting(sectionName, line.Substring(0, posEquals), line.Substring(posEquals + 1));
                        }
                    }
                }
            }

            AddLanguagePairSection(configFile, sectionName, sectionLines);
            return configFile;
        }

        private static void AddLanguagePairSection(JaldeNiaV3ConfigFile configFile, string sectionName, List<string> sectionLines)
        {
            if (sectionLines != null)
            {
                configFile.AddLanguagePairSection(sectionName, string.Join(Environment.NewLine, sectionLines));
            }
        }
    }
}
