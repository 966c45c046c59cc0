using System.Collections.Generic;
using System.IO;
#if NETFRAMEWORK
#endif

namespace EvdaTra
{
    /// <summary>
    /// Values of a migration pack setting which indicate that these values are to be stored as full files.
    /// Currently the only type of setting values that indicate that values are to be stored as files is <see cref="MigrationPackConfigFileFolder"/> -
    /// it means that each file in its (migrated) folder is to be migrated and stored as a full file.
    /// When reading such data represented by instance of this type from env. or migration package, make sure you get this data in
    /// folder specified by <see cref="MigrationPackConfigFileFolder.RelativeFolderPath"/>.
    /// </summary>
    public class MigrationPackConfigFileFolderValues
    {
        public MigrationPackConfigFileFolderValues(IList<string> fileNames)
        {
            FileNames = fileNames;
        }

        public IList<string> FileNames { get; }

        public override string ToString()
        {
            return $"File names: " + string.Join("; ", FileNames);
        }
    }
}
