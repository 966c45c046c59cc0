/*
 * Pairs a migrated tool with its list of migration pack settings, both fixed at construction.
 */
using System.Collections.Generic;

namespace EvdaTra
{
   public class MigratedToolInfo
   {
      public MigratedToolInfo(MigratedTool tool, List<IMigrationPackConfigSetting> settings)
      {
         Tool = tool;
         Settings = settings;
      }

      public MigratedTool Tool { get; }

      public List<IMigrationPackConfigSetting> Settings { get; }
   }
}
