using System.Collections.Generic;
using System.Linq;
#if NETFRAMEWORK
#else
using Microsoft.Win32;
#endif

namespace EvdaTra
{
    /// <summary>
    /// Represents the values of a <see cref="MigrationPackRegistryFileNameSetting"/>:
    /// registry values named "%BASE_NAME%[%FILE_NAME%]", where the file name shows the XML data file
    /// that contains metadata for the file.
    /// </summary>
    public class MigrationPackRegistryFileNameSettingValues
    {
        public MigrationPackRegistryFileNameSettingValues(IList<MigrationPackRegistryFileNameSettingValue> values)
        {
            Values = values;
        }

        public IList<MigrationPackRegistryFileNameSettingValue> Values { get; }

        public override string ToString()
        {
            return $"Values: " + string.Join("; ", Values);
        }
    }
}
