using System;
using System.IO;
using System.Linq;
using System.Text;
using TenTec.Windows.iGridLib;

namespace EvdaTra
{
    public class JaldeNiaV3ConfigFileWriter
    {
 
		#region Methods

        public void Write(string filePath, JaldeNiaV3ConfigFile configFile)
        {
            // Argument validation
            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentNullException("filePath");
            if (configFile == null)
                throw new ArgumentNullException("configFile");

            // FileMode.Create truncates an existing file, so nothing of its old contents survives
            // the write.
            using (FileStream stream = new FileStream(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write))
            {
                this.Write(stream, configFile);
            }
        }

        public void Write(Stream stream, JaldeNiaV3ConfigFile configFile)
        {
            // Argument validation
            if (stream == null)
                throw new ArgumentNullException("stream");
            if (configFile == null)
                throw new ArgumentNullException("configFile");

            // Stays true when the settings are empty or all share one section name, so a single
            // header is written at most.
            bool flattenStructure = true;

            // Cheap test, run through all the settings, checking to see if they contain more than one
            // "section name".  If they are all the same there's no need
            // to write out "section name blocks".
            string name = null;
            bool isFirstSetting = true;
            foreach (var setting in configFile.Settings)
            {
                if (isFirstSetting)
                {
                    // The first setting fixes the reference name, a null section name included.
                    name = setting.SectionName;
                    isFirstSetting = false;
                }
                else if (name != setting.SectionName)
                {
                    flattenStructure = false;
                    break;
                }
            }

            // Encoding.Unicode writes UTF-16 with a byte order mark. Disposing the writer also
            // closes the caller's stream.
            using (StreamWriter writer = new StreamWriter(stream, Encoding.Unicode))
            {
                #region Section 1, Settings

                if (flattenStructure)
                {
                    for (int i = 0; i < configFile.Settings.Count; i++)
                    {
                        var setting = configFile.Settings[i];
                        // Only the first setting gets a header; with no settings nothing is
                        // written in this section.
                        if (i == 0)
                        {
                            // Write out the "bracketed" section name followed by the "equals" assignment
                            writer.WriteLine("[" + setting.SectionName + "]");
                        }

                        writer.WriteLine(setting.Name + "=" + setting.Value);
                    }
                }
                else
                {
                    // More complex and can have duplicate settings ( i.e. more than one "section name")
                    foreach (var group in from s in configFile.Settings group s by s.SectionName into g select g)
                    {
                        writer.WriteLine("[" + group.Key + "]");

                        foreach (var setting in group)
                        {
                            writer.WriteLine(setting.Name + "=" + setting.Value);
                        }
                    }
                }

                #endregion

                #region Section 2, Language Pairs
                //
                // Write out the subsequent sections that are the language pairs.  The files does not
                // do any verification of the structure at this point, it simply copies the key-value
                // pairs that was previously identified.  It is up to the calling process to create
                // a valid structure.
                //
                foreach (var section in configFile.LanguagePairSections)
                {
                    writer.WriteLine("[" + section.Name + "]");
                    // Contents go out unchanged, so a trailing line break in them leaves a blank
                    // line before the next header.
                    writer.WriteLine(section.Contents);
                }

                #endregion
            }
        }

        #endregion
  
	}
}
