using System;

#if NETFRAMEWORK
#endif


namespace EvdaTra
{
    /// <summary>
    /// Represents a migration pack setting with type equal to "Config file folder".
    /// This setting relates to an existing folder (can be empty) and values are the folder's files.
    /// </summary>
    public class MigrationPackConfigFileFolder : IMigrationPackConfigSetting
    {
        public MigrationPackConfigFileFolder(string id, string relativeFolderPath, MigrationPackFileRootFolder rootFolder, string fileExtension)
        {
            if (string.IsNullOrWhiteSpace(fileExtension))
            {
                throw new ArgumentException("fileExtension");
            }

            fileExtension = fileExtension.Trim();
            if (fileExtension[0] != '.')
            {
                fileExtension = "." + fileExtension;
            }
            
            Id = id;
            RelativeFolderPath = relativeFolderPath;
            RootFolder = rootFolder;
            FileExtension = fileExtension;
        }
        
        public string RelativeFolderPath { get; }

        /// <summary>
        /// Gets the root folder for <see cref="RelativeFolderPath"/>
        /// </summary>
        public MigrationPackFileRootFolder RootFolder { get; }

        /// <summary>
        /// Gets the extension of files that are to be written in migration package.
        /// This extension is relative for the tool internal format. Example: JaldeNia config file will be stored in .txt file
        /// in migration package (to make it readable for user), while internally it is stored in .cfg file.
        /// FileExtension of this instance refers to the internal format (in case of JaldeNia: to .cfg extension).
        /// It means that as far as reading or writing the migration pack is concerned, this setting must be
        /// treated as if it refers to .cfg files.
        /// Dot must be included - if this extension does not contain dot, it is added automatically.
        /// </summary>
        public string FileExtension { get; }

        public MigrationPackConfigParameterType SettingType => MigrationPackConfigParameterType.ConfigFileFolder;

        public string Id { get; }

        public override string ToString()
        {
            return $"Setting {SettingType} - Relative folder path: '{RelativeFolderPath}', root folder: '{RootFolder}'";
        }
    }
}
