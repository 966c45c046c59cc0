/*
 * Writes the settings of chosen tools from an imported migration pack (a zip file) onto the local
 * machine, so the machine matches the pack for those tools. Apply reads the current system state
 * and the imported pack in full. It keeps only the settings that belong to the selected tools and
 * have a non-null value, and loads the v3 and v4 main config files when needed. It then sends each
 * setting to an update, add or delete helper, chosen by whether the system, the pack or both hold
 * a value. Those helpers write registry values and extract files from the archive. Edited main
 * config files are written back only at the end.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using JaldeNia.IO;
using JaldeNia.Registry;

namespace EvdaTra
{
    /// <summary>
    /// Holds only the four paths given at construction, so one instance can be reused across
    /// several Apply calls; each call rereads system and pack state from scratch.
    /// </summary>
    public class MigrationPackSystemApplier
    {
        /// <summary>
        /// Four paths read from and written to: the v3 and v4 main config files and the two root
        /// folders for file settings. A null or empty config path turns off that main config file.
        /// A null or empty folder path makes every file or folder setting under that root resolve
        /// to null and be skipped.
        /// </summary>
        private string _v3ConfigFileLocation;
        private string _v3FolderLocation;
        private string _v4ConfigFileLocation;
        private string _v4FolderLocation;

        /// <summary>
        /// Does no validation; the same four values are handed to the system reader in Apply, so
        /// the state that is compared and the places that are written always match.
        /// </summary>
        public MigrationPackSystemApplier(string v3ConfigFileLocation, string v3FolderLocation, string v4ConfigFileLocation, string v4FolderLocation)
        {
            _v3ConfigFileLocation = v3ConfigFileLocation;
            _v3FolderLocation = v3FolderLocation;
            _v4ConfigFileLocation = v4ConfigFileLocation;
            _v4FolderLocation = v4FolderLocation;
        }

        /// <summary>
        /// Applies the pack at importedMigrationPackFilePath for the tools in toolsToApply.
        /// missingSystemFilesToDelete pairs a folder setting with a file name relative to that
        /// folder; those files are removed from the system. Cancellation is checked before each
        /// stage and before each setting and raises OperationCanceledException. Changes already
        /// made are not rolled back.
        /// </summary>
        public void Apply(string importedMigrationPackFilePath, HashSet<MigratedTool> toolsToApply, 
            List<Tuple<IMigrationPackConfigSetting, string>> missingSystemFilesToDelete, CancellationToken cancellationToken)
        {
            // Checking before the two full reads lets a cancelled operation stop without touching
            // disk or registry.
            if (cancellationToken.IsCancellationRequested)
            {
                throw new OperationCanceledException(cancellationToken);
            }

            // Both packs are read completely before anything is changed, so a failure in either
            // read leaves the system as it was.
            MigrationPackSystemReader systemReader = new MigrationPackSystemReader(_v3ConfigFileLocation, _v3FolderLocation, _v4ConfigFileLocation, _v4FolderLocation);
            MigrationPack systemMigrationPack = systemReader.Read(cancellationToken);

            MigrationPackZipReader zipReader = new MigrationPackZipReader();
            MigrationPack importedMigrationPack = zipReader.Read(importedMigrationPackFilePath, cancellationToken);

            if (cancellationToken.IsCancellationRequested)
            {
                throw new OperationCanceledException(cancellationToken);
            }

            // Determine which configuration settings should be updated
            ReadOnlyCollection<MigratedToolInfo> libSettingsPerTool = MigratedToolLibrary.Instance.ToolSettings;
            // A HashSet, so a setting object listed under more than one selected tool is added,
            // and later applied, only once. Settings of tools not in toolsToApply never enter it
            // and are never touched.
            HashSet<IMigrationPackConfigSetting> libSettingsToUpdate = new HashSet<IMigrationPackConfigSetting>();
            foreach (MigratedToolInfo toolSettings in libSettingsPerTool)
            {
                if (toolsToApply.Contains(toolSettings.Tool))
                {
                    foreach (IMigrationPackConfigSetting setting in toolSettings.Settings)
                    {
                        libSettingsToUpdate.Add(setting);
                    }
                }
            }

            if (cancellationToken.IsCancellationRequested)
            {
                throw new OperationCanceledException(cancellationToken);
            }

            // Make settings dictionary smaller (remove null values and settings we don't care about)
            Dictionary<IMigrationPackConfigSetting, object> filteredImportedSettings = new Dictionary<IMigrationPackConfigSetting, object>();
            foreach (KeyValuePair<IMigrationPackConfigSetting, object> importedSetting in importedMigrationPack.Settings)
            {
                // A null value counts as "not set". For example, if the system holds a value and
                // the pack has null for the same setting, the setting is dropped here and the loop
                // below sends it to the delete path.
                if (importedSetting.Value != null && libSettingsToUpdate.Contains(importedSetting.Key))
                {
                    filteredImportedSettings.Add(importedSetting.Key, importedSetting.Value);
                } 
            }

            if (cancellationToken.IsCancellationRequested)
            {
                throw new OperationCanceledException(cancellationToken);
            }

            // Filtered with the same rule as the imported map, so both maps can be compared key by
            // key in the main loop.
            Dictionary<IMigrationPackConfigSetting, object> filteredSystemSettings = new Dictionary<IMigrationPackConfigSetting, object>();
            foreach (KeyValuePair<IMigrationPackConfigSetting, object> systemSetting in systemMigrationPack.Settings)
            {
                if (systemSetting.Value != null && libSettingsToUpdate.Contains(systemSetting.Key))
                {
                    filteredSystemSettings.Add(systemSetting.Key, systemSetting.Value);
                }
            }

            // Read system and injected config files
            JaldeNiaV3ConfigFile? systemJaldeNiaV3ConfigFile = null;
            JaldeNiaV3ConfigFile? importedJaldeNiaV3ConfigFile = null;
            // The v3 main config file is loaded only when a path is configured and at least one
            // selected tool has a v3 config-file setting or the language-pair collection.
            // Otherwise both copies stay null and the helpers skip those settings.
            if (!string.IsNullOrEmpty(_v3ConfigFileLocation) && SelectedToolsUseJaldeNiaV3MainConfigFile(toolsToApply))
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    throw new OperationCanceledException(cancellationToken);
                }

                JaldeNiaV3ConfigFileReader v3ConfigFileReader = new JaldeNiaV3ConfigFileReader();

                // A separate, short-lived handle on the archive, released at the end of the using
                // block before the main loop opens its own.
                using (ZipArchive importedArchive = ZipFile.OpenRead(importedMigrationPackFilePath))
                {
                    // The entry name comes from a fixed file id through MigrationHelpers; if the
                    // pack has no such entry, importedJaldeNiaV3ConfigFile stays null.
                    string v3ConfigFileEntryName = MigrationHelpers.GetConfigurationFileZipLocationByFileId("3f5ae0cf-0bac-491e-9cd8-f3dd2e1e69a0");
                    ZipArchiveEntry? v3ConfigFileEntry = importedArchive.GetEntry(v3ConfigFileEntryName);

                    if (v3ConfigFileEntry != null)
                    {
                        using (Stream importedV3StreamIn = v3ConfigFileEntry.Open())
                        {
                            importedJaldeNiaV3ConfigFile = v3ConfigFileReader.Read(importedV3StreamIn);
                        }
                    }
                }

                if (cancellationToken.IsCancellationRequested)
                {
                    throw new OperationCanceledException(cancellationToken);
                }

                // The system copy is loaded only when the package contains the imported file.
                // Without it, systemJaldeNiaV3ConfigFile stays null and v3 main-config settings
                // are left alone, even for deletion.
                if (importedJaldeNiaV3ConfigFile != null)
                {
                    // If the file does not exist on disk yet, an empty in-memory file is used, so
                    // imported settings are added to it and it is created by the write at the end.
                    if (File.Exists(_v3ConfigFileLocation))
                    {
                        systemJaldeNiaV3ConfigFile = v3ConfigFileReader.Read(_v3ConfigFileLocation);
                    }
                    else
                    {
                        systemJaldeNiaV3ConfigFile = new JaldeNiaV3ConfigFile();
                    }
                }
            }

            if (cancellationToken.IsCancellationRequested)
            {
                throw new OperationCanceledException(cancellationToken);
            }

            JaldeNiaV4ConfigFile? systemJaldeNiaV4ConfigFile = null;
            JaldeNiaV4ConfigFile? importedJaldeNiaV4ConfigFile = null;
            // Same rule as for v3: the v4 main config file is loaded only when its path is
            // configured and a selected tool has a v4 config-file setting.
            if (!string.IsNullOrEmpty(_v4ConfigFileLocation) && SelectedToolsUseJaldeNiaPlusMainConfigFile(toolsToApply))
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    throw new OperationCanceledException(cancellationToken);
                }

                JaldeNiaV4ConfigFileReader v4ConfigFileReader = new JaldeNiaV4ConfigFileReader();

                using (ZipArchive importedArchive = ZipFile.OpenRead(importedMigrationPackFilePath))
                {
                    string v4ConfigFileEntryName = MigrationHelpers.GetConfigurationFileZipLocationByFileId("e067e2e0-49ef-4e07-aee6-0176dd62be2d");
                    ZipArchiveEntry? v4ConfigFileEntry = importedArchive.GetEntry(v4ConfigFileEntryName);

                    if (v4ConfigFileEntry != null)
                    {
                        using (Stream importedV4StreamIn = v4ConfigFileEntry.Open())
                        {
                            importedJaldeNiaV4ConfigFile = v4ConfigFileReader.Read(importedV4StreamIn);
                        }
                    }
                }

                if (cancellationToken.IsCancellationRequested)
                {
                    throw new OperationCanceledException(cancellationToken);
                }

                // As with v3, the system copy is loaded only when the pack holds the imported v4
                // file. Otherwise both stay null and v4 config-file settings are neither changed
                // nor deleted.
                if (importedJaldeNiaV4ConfigFile != null)
                {
                    if (File.Exists(_v4ConfigFileLocation))
                    {
                        systemJaldeNiaV4ConfigFile = v4ConfigFileReader.Read(_v4ConfigFileLocation);
                    }
                    else
                    {
                        systemJaldeNiaV4ConfigFile = new JaldeNiaV4ConfigFile();
                    }
                }
            }

            if (cancellationToken.IsCancellationRequested)
            {
                throw new OperationCanceledException(cancellationToken);
            }

            // The archive is opened only when some single-file or folder setting has an imported
            // value. Those are the only branches that extract from it, and they throw if it is
            // null.
            bool shouldOpenMigrationPackArchive = ShouldOpenMigrationPackZipFile(libSettingsToUpdate, filteredSystemSettings, filteredImportedSettings);
            ZipArchive? importedMigrationPackArchive = null;
            bool systemJaldeNiaV3ConfigFileUpdated = false;
            bool systemJaldeNiaV4ConfigFileUpdated = false;
            // The try/finally closes the archive even when a setting throws or the operation is
            // cancelled in the middle of the loop.
            try
            {
                if (shouldOpenMigrationPackArchive)
                {
                    importedMigrationPackArchive = ZipFile.OpenRead(importedMigrationPackFilePath);
                }

                // Each selected setting falls into one of four cases: set on both sides means
                // update, only on the system means delete, only in the pack means add, and set on
                // neither means nothing happens.
                foreach (IMigrationPackConfigSetting configSetting in libSettingsToUpdate)
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        throw new OperationCanceledException(cancellationToken);
                    }

                    if (filteredSystemSettings.TryGetValue(configSetting, out object? systemSettingValue))
                    {
                        // Setting was set on the system

                        if (filteredImportedSettings.TryGetValue(configSetting, out object? importedSettingValue))
                        {
                            // Setting was set in the MigrationPack, update value in the system
                            UpdateSystemSettingValue(configSetting, systemSettingValue, systemJaldeNiaV3ConfigFile, systemJaldeNiaV4ConfigFile, 
                                missingSystemFilesToDelete, importedSettingValue, importedJaldeNiaV3ConfigFile, importedJaldeNiaV4ConfigFile, 
                                importedMigrationPack, importedMigrationPackArchive, ref systemJaldeNiaV3ConfigFileUpdated, ref systemJaldeNiaV4ConfigFileUpdated);
                        }
                        else
                        {
                            // Setting has no value in the MigrationPack, remove it from the system
                            DeleteSystemSettingValue(configSetting, systemSettingValue, systemJaldeNiaV3ConfigFile, systemJaldeNiaV4ConfigFile, 
                                missingSystemFilesToDelete, ref systemJaldeNiaV3ConfigFileUpdated, ref systemJaldeNiaV4ConfigFileUpdated);
                        }
                    }
                    else
                    {
                        // Setting was not set on the system, but is somehow set in the MigrationPack

                        if (filteredImportedSettings.TryGetValue(configSetting, out object? importedSettingValue))
                        {
                            // Setting was set in the MigrationPack, Inject this value in the system
                            AddSystemSettingValue(configSetting, systemJaldeNiaV3ConfigFile, systemJaldeNiaV4ConfigFile,
                                importedSettingValue, importedJaldeNiaV3ConfigFile, importedJaldeNiaV4ConfigFile,
                                importedMigrationPack, importedMigrationPackArchive, ref systemJaldeNiaV3ConfigFileUpdated, ref systemJaldeNiaV4ConfigFileUpdated);
                        }
                    }
                }
            }
            finally
            {
                // Disposal closes the zip file handle; later steps only write the main config
                // files and do not need the archive.
                if (importedMigrationPackArchive != null)
                {
                    importedMigrationPackArchive.Dispose();
                }
            }

            // Save system config files that were updated
            if (systemJaldeNiaV3ConfigFileUpdated && systemJaldeNiaV3ConfigFile != null && !string.IsNullOrEmpty(_v3ConfigFileLocation))
            {
                // Runs only after the loop finishes without an exception, so a throw or cancel
                // inside the loop leaves the file unwritten while registry and file changes made
                // earlier stay in place. Cancellation is not checked again before these writes.
                JaldeNiaV3ConfigFileWriter v3ConfigWriter = new JaldeNiaV3ConfigFileWriter();
                v3ConfigWriter.Write(_v3ConfigFileLocation, systemJaldeNiaV3ConfigFile);
            }

            // Same conditions as the v3 write: a v4 setting changed the in-memory copy and a path
            // is configured.
            if (systemJaldeNiaV4ConfigFileUpdated && systemJaldeNiaV4ConfigFile != null && !string.IsNullOrEmpty(_v4ConfigFileLocation))
            {
                JaldeNiaV4ConfigFileWriter v4ConfigWriter = new JaldeNiaV4ConfigFileWriter();
                v4ConfigWriter.Write(_v4ConfigFileLocation, systemJaldeNiaV4ConfigFile);
            }
        }

        /// <summary>
        /// Dispatches on the setting's runtime type. Only the first matching branch runs, and a
        /// setting of any other type does nothing. The casts of importedSettingValue throw
        /// InvalidCastException if the pack stores a value of a different kind for that setting.
        /// </summary>
        private void UpdateSystemSettingValue(IMigrationPackConfigSetting configSetting, object systemSettingValue,
            JaldeNiaV3ConfigFile? systemJaldeNiaV3ConfigFile, JaldeNiaV4ConfigFile? systemJaldeNiaV4ConfigFile, List<Tuple<IMigrationPackConfigSetting, string>>? missingSystemFilesToDelete,
            object importedSettingValue, JaldeNiaV3ConfigFile? importedJaldeNiaV3ConfigFile, JaldeNiaV4ConfigFile? importedJaldeNiaV4ConfigFile, 
            MigrationPack importedMigrationPack, ZipArchive? importedArchive, ref bool systemJaldeNiaV3ConfigFileUpdated, ref bool systemJaldeNiaV4ConfigFileUpdated)
        {
            if (configSetting is MigrationPackV3ConfigFile v3ConfigSetting)
            {
                // Cannot happen when Apply decided correctly: an imported value for a file setting
                // always makes ShouldOpenMigrationPackZipFile return true.
                if (importedArchive == null)
                {
                    throw new InvalidOperationException("Migration pack is closed.");
                }

                UpdateSingleConfigFile(v3ConfigSetting, importedArchive, importedMigrationPack);
            }
            else if (configSetting is MigrationPackRegistryNormalSetting regNormalSetting)
            {
                SetNormalRegistryValue(regNormalSetting, (MigrationPackRegistryNormalSettingValue)importedSettingValue);
            }
            else if (configSetting is MigrationPackRegistryFileNameSetting regFileNameSetting)
            {
                SetMultipleRegistryValues_RegFileNameSetting(regFileNameSetting, (MigrationPackRegistryFileNameSettingValues)importedSettingValue);
            }
            else if (configSetting is MigrationPackRegistrySequenceSetting regSequenceSetting)
            {
                SetMultipleRegistryValues_RegSequenceSetting(regSequenceSetting, (MigrationPackRegistrySequenceSettingValues)importedSettingValue);
            }
            else if (configSetting is MigrationPackV3ConfigFileLanguagePairCollection v3ConfigFileLangPairCollection)
            {
                // When either main config copy was not loaded, the setting is skipped silently and
                // the updated flag is left alone, so no write happens because of it.
                if (systemJaldeNiaV3ConfigFile != null && importedJaldeNiaV3ConfigFile != null)
                {
                    UpdateV3ConfigFileLanguagePairCollection(v3ConfigFileLangPairCollection, systemJaldeNiaV3ConfigFile, importedJaldeNiaV3ConfigFile);
                    systemJaldeNiaV3ConfigFileUpdated = true;
                }
            }
            else if (configSetting is MigrationPackV3ConfigFileSetting v3ConfigFileSetting)
            {
                if (systemJaldeNiaV3ConfigFile != null && importedJaldeNiaV3ConfigFile != null)
                {
                    UpdateV3ConfigFileSetting(v3ConfigFileSetting, (MigrationPackV3ConfigFileSettingValue)importedSettingValue, systemJaldeNiaV3ConfigFile, importedJaldeNiaV3ConfigFile);
                    systemJaldeNiaV3ConfigFileUpdated = true;
                }
            }
            else if (configSetting is MigrationPackV4ConfigFileSetting v4ConfigFileSetting)
            {
                if (systemJaldeNiaV4ConfigFile != null && importedJaldeNiaV4ConfigFile != null)
                {
                    UpdateV4ConfigFileSetting(v4ConfigFileSetting, (MigrationPackV4ConfigFileSettingValue)importedSettingValue, systemJaldeNiaV4ConfigFile, importedJaldeNiaV4ConfigFile);
                    systemJaldeNiaV4ConfigFileUpdated = true;
                }
            }
            else if (configSetting is MigrationPackConfigFileFolder configFileFolderSetting)
            {
                if (importedArchive == null)
                {
                    throw new InvalidOperationException("Migration pack is closed.");
                }

                // The list is passed so files named in missingSystemFilesToDelete are removed from
                // the existing folder before the pack's files are extracted.
                UpdateFolderFiles(configFileFolderSetting, (MigrationPackConfigFileFolderValues)importedSettingValue, importedArchive, importedMigrationPack, missingSystemFilesToDelete);
            }
        }

        /// <summary>
        /// Follows the same dispatch as UpdateSystemSettingValue and is used when the system has no
        /// value yet. The only difference is at the folder branch, which passes no deletion list
        /// because there is nothing on the system to prune.
        /// </summary>
        private void AddSystemSettingValue(IMigrationPackConfigSetting configSetting,
            JaldeNiaV3ConfigFile? systemJaldeNiaV3ConfigFile, JaldeNiaV4ConfigFile? systemJaldeNiaV4ConfigFile,
            object importedSettingValue, JaldeNiaV3ConfigFile? importedJaldeNiaV3ConfigFile, JaldeNiaV4ConfigFile? importedJaldeNiaV4ConfigFile, 
            MigrationPack importedMigrationPack, ZipArchive? importedArchive, 
            ref bool systemJaldeNiaV3ConfigFileUpdated, ref bool systemJaldeNiaV4ConfigFileUpdated)
        {
            if (configSetting is MigrationPackV3ConfigFile v3ConfigSetting)
            {
                if (importedArchive == null)
                {
                    throw new InvalidOperationException("Migration pack is closed.");
                }

                UpdateSingleConfigFile(v3ConfigSetting, importedArchive, importedMigrationPack);
            }
            else if (configSetting is MigrationPackRegistryNormalSetting regNormalSetting)
            {
                SetNormalRegistryValue(regNormalSetting, (MigrationPackRegistryNormalSettingValue)importedSettingValue);
            }
            else if (configSetting is MigrationPackRegistryFileNameSetting regFileNameSetting)
            {
                SetMultipleRegistryValues_RegFileNameSetting(regFileNameSetting, (MigrationPackRegistryFileNameSettingValues)importedSettingValue);
            }
            else if (configSetting is MigrationPackRegistrySequenceSetting regSequenceSetting)
            {
                SetMultipleRegistryValues_RegSequenceSetting(regSequenceSetting, (MigrationPackRegistrySequenceSettingValues)importedSettingValue);
            }
            else if (configSetting is MigrationPackV3ConfigFileLanguagePairCollection v3ConfigFileLangPairCollection)
            {
                if (systemJaldeNiaV3ConfigFile != null && importedJaldeNiaV3ConfigFile != null)
                {
                    UpdateV3ConfigFileLanguagePairCollection(v3ConfigFileLangPairCollection, systemJaldeNiaV3ConfigFile, importedJaldeNiaV3ConfigFile);
                    systemJaldeNiaV3ConfigFileUpdated = true;
                }
            }
            else if (configSetting is MigrationPackV3ConfigFileSetting v3ConfigFileSetting)
            {
                if (systemJaldeNiaV3ConfigFile != null && importedJaldeNiaV3ConfigFile != null)
                {
                    UpdateV3ConfigFileSetting(v3ConfigFileSetting, (MigrationPackV3ConfigFileSettingValue)importedSettingValue, systemJaldeNiaV3ConfigFile, importedJaldeNiaV3ConfigFile);
                    systemJaldeNiaV3ConfigFileUpdated = true;
                }
            }
            else if (configSetting is MigrationPackV4ConfigFileSetting v4ConfigFileSetting)
            {
                if (systemJaldeNiaV4ConfigFile != null && importedJaldeNiaV4ConfigFile != null)
                {
                    UpdateV4ConfigFileSetting(v4ConfigFileSetting, (MigrationPackV4ConfigFileSettingValue)importedSettingValue, systemJaldeNiaV4ConfigFile, importedJaldeNiaV4ConfigFile);
                    systemJaldeNiaV4ConfigFileUpdated = true;
                }
            }
            else if (configSetting is MigrationPackConfigFileFolder configFileFolderSetting)
            {
                if (importedArchive == null)
                {
                    throw new InvalidOperationException("Migration pack is closed.");
                }

                // With a null list, UpdateFolderFiles only ensures the folder exists and extracts
                // the files.
                UpdateFolderFiles(configFileFolderSetting, (MigrationPackConfigFileFolderValues)importedSettingValue, importedArchive, importedMigrationPack, null);
            }
        }

        /// <summary>
        /// Replaces rather than merges: every language-pair section already in the system file is
        /// removed, then the imported sections are copied by name and contents in the order they
        /// are listed. If the import has zero sections, the system file ends up with none.
        /// </summary>
        private void UpdateV3ConfigFileLanguagePairCollection(MigrationPackV3ConfigFileLanguagePairCollection v3ConfigFileLangPairCollection,
            JaldeNiaV3ConfigFile systemJaldeNiaV3ConfigFile, JaldeNiaV3ConfigFile importedJaldeNiaV3ConfigFile)
        {
            systemJaldeNiaV3ConfigFile.ClearLanguagePairSections();

            foreach (JaldeNiaV3ConfigFile.LanguagePairSection importedLangPairSection in importedJaldeNiaV3ConfigFile.LanguagePairSections)
            {
                systemJaldeNiaV3ConfigFile.AddLanguagePairSection(importedLangPairSection.Name, importedLangPairSection.Contents);
            }
        }

        private void UpdateV3ConfigFileSetting(MigrationPackV3ConfigFileSetting v3ConfigFileSetting, MigrationPackV3ConfigFileSettingValue importedSettingValue,
            JaldeNiaV3ConfigFile systemJaldeNiaV3ConfigFile, JaldeNiaV3ConfigFile importedJaldeNiaV3ConfigFile)
        {
            // A null from GetSettingValue means the section/name pair is absent, so AddSetting
            // creates it; otherwise UpdateSetting overwrites the existing value.
            if (systemJaldeNiaV3ConfigFile.GetSettingValue(v3ConfigFileSetting.SectionName, v3ConfigFileSetting.Name) == null)
            {
                systemJaldeNiaV3ConfigFile.AddSetting(v3ConfigFileSetting.SectionName, v3ConfigFileSetting.Name, importedSettingValue.Value);
            }
            else
            {
                systemJaldeNiaV3ConfigFile.UpdateSetting(v3ConfigFileSetting.SectionName, v3ConfigFileSetting.Name, importedSettingValue.Value);
            }
        }

        private void UpdateV4ConfigFileSetting(MigrationPackV4ConfigFileSetting v4ConfigFileSetting, MigrationPackV4ConfigFileSettingValue importedSettingValue,
            JaldeNiaV4ConfigFile systemJaldeNiaV4ConfigFile, JaldeNiaV4ConfigFile importedJaldeNiaV4ConfigFile)
        {
            // Keyed only by name; SetSetting is used whether or not the setting already exists.
            systemJaldeNiaV4ConfigFile.SetSetting(v4ConfigFileSetting.Name, importedSettingValue.Value);
        }

        /// <summary>
        /// Removes a setting that exists on the system but has no value in the pack. Each kind is
        /// removed from where it lives: a file, a registry value or value group, an entry in a main
        /// config file, or listed files inside a folder.
        /// </summary>
        private void DeleteSystemSettingValue(IMigrationPackConfigSetting configSetting, object systemSettingValue,
            JaldeNiaV3ConfigFile? systemJaldeNiaV3ConfigFile, JaldeNiaV4ConfigFile? systemJaldeNiaV4ConfigFile, List<Tuple<IMigrationPackConfigSetting, string>>? missingSystemFilesToDelete,
            ref bool systemJaldeNiaV3ConfigFileUpdated, ref bool systemJaldeNiaV4ConfigFileUpdated)
        {
            if (configSetting is MigrationPackV3ConfigFile v3ConfigSetting)
            {
                // Returns null when the root folder is not configured or not known, and then
                // nothing is deleted.
                string? systemFileLocation = GetFullFileOrFolderPath(v3ConfigSetting.RootFolder, v3ConfigSetting.RelativeFilePath);
                if (systemFileLocation != null && File.Exists(systemFileLocation)) 
                {
                    FileFolderHelpers.DeleteFileNoErrors(systemFileLocation, 500, 5);
                }                
            }
            else if (configSetting is MigrationPackRegistryNormalSetting regNormalSetting)
            {
                // Only the single named value is removed; the key itself is kept.
                DeleteRegistryValue(regNormalSetting.RootHive, regNormalSetting.RootRegistryPath, regNormalSetting.RelativeRegistryPath,
                    regNormalSetting.Name, configSetting);
            }
            else if (configSetting is MigrationPackRegistryFileNameSetting regFileNameSetting)
            {
                // Removes every value in the key whose name matches the pattern MigrationHelpers
                // builds for this setting, which is how a whole group of values is cleared at
                // once.
                DeleteMultipleRegistryValues(regFileNameSetting.RootHive, regFileNameSetting.RootRegistryPath, regFileNameSetting.RelativeRegistryPath,
                    MigrationHelpers.GetRegexForRegistryFileNameSetting(regFileNameSetting), configSetting);
            }
            else if (configSetting is MigrationPackRegistrySequenceSetting regSequenceSetting)
            {
                DeleteMultipleRegistryValues(regSequenceSetting.RootHive, regSequenceSetting.RootRegistryPath, regSequenceSetting.RelativeRegistryPath,
                    MigrationHelpers.GetRegexForRegistrySequenceSetting(regSequenceSetting), configSetting);
            }
            else if (configSetting is MigrationPackV3ConfigFileLanguagePairCollection)
            {
                // Skipped when the v3 main config file was not loaded, for example when the pack
                // does not contain it.
                if (systemJaldeNiaV3ConfigFile != null)
                {
                    systemJaldeNiaV3ConfigFile.ClearLanguagePairSections();
                    systemJaldeNiaV3ConfigFileUpdated = true;
                }
            }
            else if (configSetting is MigrationPackV3ConfigFileSetting v3ConfigFileSetting)
            {
                if (systemJaldeNiaV3ConfigFile != null)
                {
                    systemJaldeNiaV3ConfigFile.DeleteSetting(v3ConfigFileSetting.SectionName, v3ConfigFileSetting.Name);
                    systemJaldeNiaV3ConfigFileUpdated = true;
                }
            }
            else if (configSetting is MigrationPackV4ConfigFileSetting v4ConfigFileSetting)
            {
                if (systemJaldeNiaV4ConfigFile != null)
                {
                    systemJaldeNiaV4ConfigFile.DeleteSetting(v4ConfigFileSetting.Name);
                    systemJaldeNiaV4ConfigFileUpdated = true;
                }
            }
            else if (configSetting is MigrationPackConfigFileFolder configFileFolderSetting)
            {
                // The folder itself and any file not listed are kept; with a null list nothing is
                // deleted.
                if (missingSystemFilesToDelete != null)
                {
                    // Only delete missing system files, do not delete the folder
                    foreach (Tuple<IMigrationPackConfigSetting, string> missingSystemFileTuple in missingSystemFilesToDelete)
                    {
                        // Matches by object identity, so a tuple counts only when it holds the
                        // very same setting instance that is being processed, not an equal copy.
                        if (ReferenceEquals(missingSystemFileTuple.Item1, configSetting))
                        {
                            // Built as root folder + setting's relative folder + listed file name;
                            // a null or empty result means the root is not configured.
                            string? systemFileLocation = GetFullFileOrFolderPath(configFileFolderSetting.RootFolder, Path.Combine(configFileFolderSetting.RelativeFolderPath, missingSystemFileTuple.Item2));

                            if (!string.IsNullOrEmpty(systemFileLocation) && File.Exists(systemFileLocation))
                            {
                                FileFolderHelpers.DeleteFileNoErrors(systemFileLocation, 500, 5);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes the system folder hold every file named in the imported value. Each file is
        /// extracted from the archive and overwrites any existing copy. When a deletion list is
        /// given and the folder exists, the listed files for this setting are removed first. Any
        /// other files already in the folder remain.
        /// </summary>
        private void UpdateFolderFiles(MigrationPackConfigFileFolder configFileFolderSetting, MigrationPackConfigFileFolderValues importedSettingValue, ZipArchive importedArchive, MigrationPack importedMigrationPack,
            List<Tuple<IMigrationPackConfigSetting, string>>? missingSystemFilesToDelete)
        {
            // The product decides the top-level folder inside the zip; a setting with no product
            // in the library is an error rather than being skipped.
            if (!MigratedToolLibrary.Instance.TryGetSettingProduct(configFileFolderSetting, out MigratedProduct product))
            {
                throw new InvalidOperationException("Setting '" + configFileFolderSetting.Id + "' is not found in the library.");
            }

            string? extractPath = GetFullFileOrFolderPath(configFileFolderSetting.RootFolder, configFileFolderSetting.RelativeFolderPath);
            // A null path means the root folder for this setting is not configured, so the whole
            // setting is skipped without error.
            if (extractPath == null)
            {
                return;
            }

            // Zip entry names use forward slashes, so a relative folder such as Templates\Custom
            // becomes the product folder name followed by /Templates/Custom.
            string zipFolderPath = MigrationHelpers.GetProductFolderNameForEnum(product) + "/" + NormalizeZipPath(configFileFolderSetting.RelativeFolderPath);

            if (missingSystemFilesToDelete != null) 
            {
                // Pruning applies only to an existing folder; a missing folder cannot hold files
                // to delete, so it is just created.
                if (Directory.Exists(extractPath))
                {
                    // Only delete missing system files, do not replace the folder
                    foreach (Tuple<IMigrationPackConfigSetting, string> missingSystemFileTuple in missingSystemFilesToDelete)
                    {
                        if (ReferenceEquals(missingSystemFileTuple.Item1, configFileFolderSetting))
                        {
                            string missingFullFileName = Path.Combine(extractPath, missingSystemFileTuple.Item2);

                            if (File.Exists(missingFullFileName))
                            {
                                FileFolderHelpers.DeleteFileNoErrors(missingFullFileName, 500, 5);
                            }
                        }
                    }
                }
                else
                {
                    Directory.CreateDirectory(extractPath);
                }
            }
            else
            {
                // CreateDirectory also creates missing parent folders and does nothing if the
                // folder already exists.
                Directory.CreateDirectory(extractPath);
            }

            foreach (string fileName in importedSettingValue.FileNames)
            {
                // The pack maps the setting id and the logical zip path to the name its entry is
                // really stored under, and that stored name is looked up in the archive as given.
                string storageFileName = importedMigrationPack.GetStorageFileName(configFileFolderSetting.Id, zipFolderPath + "/" + fileName);
                string fullFileName = Path.Combine(extractPath, fileName);
                // Stops a file name containing .. or an absolute path from being written outside
                // the setting's folder; for example, ..\other.txt resolves to the folder's parent
                // and raises this exception before anything is extracted.
                if (!IsPathInsideFolder(extractPath, fullFileName))
                {
                    throw new InvalidOperationException($"Configuration file '{fileName}' for setting '{configFileFolderSetting.Id}' (type {configFileFolderSetting.SettingType}) is outside its configuration folder.");
                }

                ZipArchiveEntry? configFileEntry = importedArchive.GetEntry(storageFileName);
                if (configFileEntry != null)
                {
                    // Overwrite is true, so an existing system file is replaced by the pack's
                    // copy.
                    configFileEntry.ExtractToFile(fullFileName, true);
                }
                else
                {
                    // Files extracted earlier in this loop stay in place when a later entry is
                    // missing; the exception then ends Apply before the main config files are
                    // written.
                    throw new InvalidOperationException($"Configuration file '{storageFileName}' for setting '{configFileFolderSetting.Id}' (type {configFileFolderSetting.SettingType}) was not found in the migration pack.");
                }
            }
        }

        /// <summary>
        /// Replaces one system file with its copy from the pack. Unlike folder settings, the
        /// product folder is prefixed after GetStorageFileName has mapped the relative path.
        /// </summary>
        private void UpdateSingleConfigFile(MigrationPackV3ConfigFile v3ConfigFile, ZipArchive importedArchive, MigrationPack importedMigrationPack)
        {
            if (!MigratedToolLibrary.Instance.TryGetSettingProduct(v3ConfigFile, out MigratedProduct product))
            {
                throw new InvalidOperationException("Setting '" + v3ConfigFile.Id + "' is not found in the library.");
            }

            // The storage name is computed before the system path is checked, so a setting with an
            // unconfigured root still needs a valid storage mapping in the pack.
            string storageFileName = importedMigrationPack.GetStorageFileName(v3ConfigFile.Id, v3ConfigFile.RelativeFilePath);

            string? systemConfigFileLocation = GetFullFileOrFolderPath(v3ConfigFile.RootFolder, v3ConfigFile.RelativeFilePath);
            if (systemConfigFileLocation == null)
            {
                // An unconfigured root folder skips the setting silently.
                return;
            }

            // The archive is searched for the product folder name, a slash and the storage name.
            string zipFilePath = MigrationHelpers.GetProductFolderNameForEnum(product) + "/" + storageFileName;

            ZipArchiveEntry? configFileEntry = importedArchive.GetEntry(zipFilePath);
            if (configFileEntry != null)
            {
                configFileEntry.ExtractToFile(systemConfigFileLocation, true);
            }
            else
            {
                throw new InvalidOperationException($"Configuration file '{v3ConfigFile.RelativeFilePath}' for setting '{v3ConfigFile.Id}' (type {v3ConfigFile.SettingType}) was not found in the migration pack.");
            }
        }

        /// <summary>
        /// Writes one named value with the kind given by the setting. Any failure, such as a value
        /// that does not match that kind, an access error or a key that cannot be opened, is caught
        /// and the value is left unchanged while Apply goes on.
        /// </summary>
        private void SetNormalRegistryValue(MigrationPackRegistryNormalSetting regNormalSetting, MigrationPackRegistryNormalSettingValue importedSettingValue)
        {
            // Registry64 selects the 64-bit registry view on 64-bit Windows whatever the bitness
            // of the process, so the same keys are used by every build of this code.
            using (RegistryKey rootKey = RegistryKey.OpenBaseKey(regNormalSetting.RootHive, RegistryView.Registry64))
            {
                string fullRegistryPath = MigrationHelpers.GetFullRegistryPath(regNormalSetting.RootRegistryPath, regNormalSetting.RelativeRegistryPath);

                RegistryKey? valueKey = null;

                try
                {
                    valueKey = RegistryHelpers.OpenOrCreateWritableSubKey(rootKey, fullRegistryPath);                    
                    if (valueKey != null)
                    {
                        // SetValue throws ArgumentException when the imported object cannot be
                        // stored as regNormalSetting.Type; the catch below turns that into a
                        // silent skip.
                        valueKey.SetValue(regNormalSetting.Name, importedSettingValue.Value, regNormalSetting.Type);
                    }
                }
                catch (Exception)
                {
                    // Exceptions are swallowed by design of this method: Apply never sees registry
                    // failures and carries on with the next setting.
                    return;
                }
                finally
                {
                    // Closes only the subkey; rootKey is closed by the enclosing using block.
                    if (valueKey != null)
                    {
                        valueKey.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the key only when it already exists and never creates it; a missing key or a
        /// missing value leaves nothing to do. hive, rootPath and relativeRegistryPath are combined
        /// the same way as in the set methods.
        /// </summary>
        private void DeleteRegistryValue(RegistryHive hive, MigrationPackRegistryRootPath rootPath, string relativeRegistryPath, 
            string valueName, IMigrationPackConfigSetting setting)
        {
            using (RegistryKey rootKey = RegistryKey.OpenBaseKey(hive, RegistryView.Registry64))
            {
                string fullRegistryPath = MigrationHelpers.GetFullRegistryPath(rootPath, relativeRegistryPath);

                RegistryKey? valueKey = null;
                try
                {
                    valueKey = rootKey.OpenSubKey(fullRegistryPath, true);

                    if (valueKey != null)
                    {
                        // Passing false makes DeleteValue ignore a value that is already gone
                        // instead of throwing.
                        valueKey.DeleteValue(valueName, false);
                    }
                }
                catch (Exception)
                {
                    return;
                }
                finally
                {
                    if (valueKey != null)
                    {
                        valueKey.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Replaces a numbered list of values, such as an MRU list, with the imported list. For
        /// example, with BaseName Recent, mask 00, five values on the system and three in the pack:
        /// Recent01 to Recent05 are deleted, then Recent01, Recent02 and Recent03 are written.
        /// </summary>
        private void SetMultipleRegistryValues_RegSequenceSetting(MigrationPackRegistrySequenceSetting regSeqSetting, MigrationPackRegistrySequenceSettingValues importedSettingValue)
        {
            using (RegistryKey rootKey = RegistryKey.OpenBaseKey(regSeqSetting.RootHive, RegistryView.Registry64))
            {
                string fullRegistryPath = MigrationHelpers.GetFullRegistryPath(regSeqSetting.RootRegistryPath, regSeqSetting.RelativeRegistryPath);

                RegistryKey? valuesKey = null;

                try
                {
                    valuesKey = RegistryHelpers.OpenOrCreateWritableSubKey(rootKey, fullRegistryPath);
                    if (valuesKey != null)
                    {
                        // Deleting every name that matches the pattern first is what removes
                        // entries beyond the new count; without it, stale higher-numbered values
                        // would remain.
                        DeleteRegistryValuesByRegex(valuesKey, MigrationHelpers.GetRegexForRegistrySequenceSetting(regSeqSetting), regSeqSetting);

                        IList<object> values = importedSettingValue.Values;
                        for (int i = 0; i < values.Count; i++)
                        {
                            // Numbering starts at 1, and the mask is a .NET numeric format string
                            // applied to that number, so with mask 000 the second value is named
                            // BaseName002.
                            string regValueName = regSeqSetting.BaseName + (i + 1).ToString(regSeqSetting.SequenceMask);
                            object regValue = values[i];

                            valuesKey.SetValue(regValueName, regValue, regSeqSetting.Type);
                        }
                    }
                }
                catch (Exception)
                {
                    return;
                }
                finally
                {
                    if (valuesKey != null)
                    {
                        valuesKey.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the group of values named BaseName[file] with the imported entries. Like the
        /// sequence setting, it first clears every matching name so that entries for files absent
        /// from the pack disappear.
        /// </summary>
        private void SetMultipleRegistryValues_RegFileNameSetting(MigrationPackRegistryFileNameSetting regFileNameSetting, MigrationPackRegistryFileNameSettingValues importedSettingValue)
        {
            using (RegistryKey rootKey = RegistryKey.OpenBaseKey(regFileNameSetting.RootHive, RegistryView.Registry64))
            {
                string fullRegistryPath = MigrationHelpers.GetFullRegistryPath(regFileNameSetting.RootRegistryPath, regFileNameSetting.RelativeRegistryPath);

                RegistryKey? valuesKey = null;

                try
                {
                    valuesKey = RegistryHelpers.OpenOrCreateWritableSubKey(rootKey, fullRegistryPath);
                    if (valuesKey != null)
                    {
                        DeleteRegistryValuesByRegex(valuesKey, MigrationHelpers.GetRegexForRegistryFileNameSetting(regFileNameSetting), regFileNameSetting);

                        foreach (MigrationPackRegistryFileNameSettingValue value in importedSettingValue.Values)
                        {
                            // A value for file a.txt with BaseName Pos is stored under the name
                            // Pos[a.txt].
                            string regValueName = regFileNameSetting.BaseName + "[" + value.FileName + "]";
                            object regValueValue = value.Value;

                            valuesKey.SetValue(regValueName, regValueValue, regFileNameSetting.Type);
                        }
                    }
                }
                catch (Exception)
                {
                    return;
                }
                finally
                {
                    if (valuesKey != null)
                    {
                        valuesKey.Dispose();
                    }
                }
            }
        }

        // Make sure the RegistryKey is opened in writable mode
        private void DeleteRegistryValuesByRegex(RegistryKey rk, Regex regValueNameChecker, IMigrationPackConfigSetting setting)
        {
            // GetValueNames returns a snapshot array, so deleting values while looping over it
            // does not disturb the loop. The empty check only saves the loop; an empty array would
            // give the same result.
            string[] valueNames = rk.GetValueNames();
            if (valueNames.Length == 0)
            {
                return;
            }

            foreach (string valueName in valueNames)
            {
                if (regValueNameChecker.IsMatch(valueName))
                {
                    rk.DeleteValue(valueName, false);
                }
            }
        }

        /// <summary>
        /// Used by the delete path: unlike the set methods it does not create the key, so a missing
        /// key means there is nothing to clear. Errors are swallowed in the same way.
        /// </summary>
        private void DeleteMultipleRegistryValues(RegistryHive hive, MigrationPackRegistryRootPath rootPath, string relativeRegistryPath,
            Regex regValueNameChecker, IMigrationPackConfigSetting setting)
        {
            using (RegistryKey rootKey = RegistryKey.OpenBaseKey(hive, RegistryView.Registry64))
            {
                string fullRegistryPath = MigrationHelpers.GetFullRegistryPath(rootPath, relativeRegistryPath);

                RegistryKey? valuesKey = null;
                try
                {
                    valuesKey = rootKey.OpenSubKey(fullRegistryPath, true);

                    if (valuesKey != null)
                    {
                        DeleteRegistryValuesByRegex(valuesKey, regValueNameChecker, setting);
                    }
                }
                catch (Exception)
                {
                    return;
                }
                finally
                {
                    if (valuesKey != null)
                    {
                        valuesKey.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Returns true as soon as one single-file or folder setting has a value in the imported
        /// map, whether or not the system has it too. All other setting types never need the
        /// archive and are ignored here.
        /// </summary>
        private bool ShouldOpenMigrationPackZipFile(HashSet<IMigrationPackConfigSetting> filteredLibrarySettings, Dictionary<IMigrationPackConfigSetting, object> filteredSystemSettings, Dictionary<IMigrationPackConfigSetting, object> filteredImportedSettings)
        {
            foreach (IMigrationPackConfigSetting librarySetting in filteredLibrarySettings)
            {
                // Only these two types read file contents from the archive in the helpers above.
                if (librarySetting is MigrationPackV3ConfigFile || librarySetting is MigrationPackConfigFileFolder)
                {
                    if (filteredSystemSettings.ContainsKey(librarySetting))
                    {
                        if (!filteredImportedSettings.ContainsKey(librarySetting))
                        {
                            // The setting exists in the system but has no value in the migration pack, no need to open zip archive
                            continue;
                        }

                        // Setting exists in both the system and the migration pack, may need to open zip archive
                        return true;
                    }
                    else
                    {
                        // Setting does not exist in the system but has a value in the migration pack, definitely need to open zip archive
                        if (filteredImportedSettings.ContainsKey(librarySetting))
                        {
                            return true;
                        }
                    }
                }
            }

            // Reached when no file setting has an imported value, including when the set of
            // selected settings is empty.
            return false;
        }

        /// <summary>
        /// True if any selected tool has a v3 config-file setting or the language-pair collection,
        /// the two types that are applied through the in-memory v3 main config file. It stops at
        /// the first match.
        /// </summary>
        private bool SelectedToolsUseJaldeNiaV3MainConfigFile(HashSet<MigratedTool> toolsToApply)
        {
            ReadOnlyCollection<MigratedToolInfo> libSettingsPerTool = MigratedToolLibrary.Instance.ToolSettings;

            foreach (MigratedToolInfo toolSettings in libSettingsPerTool)
            {
                if (toolsToApply.Contains(toolSettings.Tool))
                {
                    foreach (IMigrationPackConfigSetting setting in toolSettings.Settings)
                    {
                        if (setting is MigrationPackV3ConfigFileSetting || setting is MigrationPackV3ConfigFileLanguagePairCollection)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The v4 counterpart: true as soon as a selected tool has a v4 config-file setting.
        /// </summary>
        private bool SelectedToolsUseJaldeNiaPlusMainConfigFile(HashSet<MigratedTool> toolsToApply)
        {
            ReadOnlyCollection<MigratedToolInfo> libSettingsPerTool = MigratedToolLibrary.Instance.ToolSettings;

            foreach (MigratedToolInfo toolSettings in libSettingsPerTool)
            {
                if (toolsToApply.Contains(toolSettings.Tool))
                {
                    foreach (IMigrationPackConfigSetting setting in toolSettings.Settings)
                    {
                        if (setting is MigrationPackV4ConfigFileSetting)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Maps a root-folder enum plus a relative path to a full system path. It returns null when
        /// that root's folder is not configured or the enum value is another one, and every caller
        /// treats null as "skip this setting".
        /// </summary>
        private string? GetFullFileOrFolderPath(MigrationPackFileRootFolder rootFolder, string relativePath)
        {
            if (rootFolder == MigrationPackFileRootFolder.JaldeNiaFolder)
            {
                if (string.IsNullOrEmpty(_v3FolderLocation))
                {
                    return null;
                }

                // Path.Combine returns relativePath itself when that path is rooted, so an
                // absolute relative path ignores the configured folder.
                return Path.Combine(_v3FolderLocation, relativePath);
            }
            else if (rootFolder == MigrationPackFileRootFolder.JaldeNiaPlusRoamingFolder)
            {
                if (string.IsNullOrEmpty(_v4FolderLocation))
                {
                    return null;
                }

                return Path.Combine(_v4FolderLocation, relativePath);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Zip entry names use '/' as the separator, so a Windows relative path such as a\b\c
        /// becomes a/b/c before it is joined into an entry name.
        /// </summary>
        private string NormalizeZipPath(string path)
        {
            return path.Replace('\\', '/');
        }

        /// <summary>
        /// Both paths are resolved to absolute form, which removes segments such as .., and then
        /// compared as prefixes without regard to case, the way Windows paths compare.
        /// </summary>
        private static bool IsPathInsideFolder(string folderPath, string path)
        {
            string fullFolderPath = Path.GetFullPath(folderPath);
            // The trailing separator stops a sibling folder from passing: without it,
            // C:\Data\Cfg2\x.txt would start with C:\Data\Cfg and be accepted.
            if (!fullFolderPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                fullFolderPath += Path.DirectorySeparatorChar;
            }

            string fullPath = Path.GetFullPath(path);
            // For example, with folder C:\Data\Cfg and path C:\Data\Cfg\..\x.txt, the path
            // resolves to C:\Data\x.txt, which does not start with C:\Data\Cfg\, so the result is
            // false.
            return fullPath.StartsWith(fullFolderPath, StringComparison.OrdinalIgnoreCase);
        }
    }
}
