	using System;
	using System.IO;
	using TenTec.Windows.iGridLib;

	namespace EvdaTra
	{
	    /// <summary>
	    /// Should provide an interface to loading JaldeNia .config file formats.
	    /// </summary>
	    public class JaldeNiaV4ConfigFileReader
	    {
	        #region Methods

	        public JaldeNiaV4ConfigFile Read(string filePath)
	        {
	            // Unlike the writers, the path isn't checked here; File.OpenRead throws for a
	            // null, empty or missing path.
	            using (FileStream stream = File.OpenRead(filePath))
	            {
	                return Read(stream);
	            }
	        }

	        public JaldeNiaV4ConfigFile Read(Stream stream)
	        {
	            // This is the configuration file we are going to return.  It is empty at this time
	            JaldeNiaV4ConfigFile configFile = new JaldeNiaV4ConfigFile();

	            // The reader closes the caller's stream on dispose. Encoding is detected from a
	            // byte order mark, otherwise UTF-8.
	            using (StreamReader reader = new StreamReader(stream))
	            {
	                string readline;

	                // Loop through each line of the file.  Returns null when there are no more lines
	                do
	                {
	                    readline = reader.ReadLine();

	                    // Runs once more after the last line, when ReadLine gives null, and skips
	                    // empty lines.
	                    if (!string.IsNullOrEmpty(readline))
	                    {
	                        // Trim any excess spaces off either side.  Never affects the actual content of the file.
	                        string trimmedLine = readline.Trim();

	                        // Skip comments (leading double slashes and two consecutive colons)
	                        if (!trimmedLine.StartsWith("//")
	                            && !trimmedLine.StartsWith("::"))
	                        {
	                            // Is it a key-value pair?  Find the equals.  If not found this will skip
	                            // any lines that don't match the expected format
	                            var posEquals = trimmedLine.IndexOf('=');
	                            // Zero is excluded as well, so a line starting with "=" has no
	                            // name and is dropped. Section headers such as "[x]" have no
	                            // equals and are skipped too.
	                            if (posEquals > 0)
	                            {
	                                // Found the equals.  First half is the setting name, second half is the value.
	                                string name = trimmedLine.Substring(0, posEquals).TrimEnd();
	                                // Only the first equals splits, so "a = b=c" gives name "a"
	                                // and value "b=c".
	                                string value = trimmedLine.Substring(posEquals + 1).TrimStart();
	                                // An empty value is allowed; a name that is only spaces can't
	                                // occur because the line was already trimmed.
	                                configFile.SetSetting(name, value);
	                            }
	                        }
	                    }
	                } while (readline != null);

	                return configFile;
	            }
	        }

	        #endregion
    }
}
