/*
 * Builds a migration pack zip from the values a MigrationPack holds for the selected tools, and
 * the runtime type of each value decides its output. Registry values become RegistrySetting
 * elements. Config file values go into in-memory V3 or V4 config files, which are written as zip
 * entries after the loop. Files are copied into the zip under paths from a per-call allocator.
 * pack.xml is written last because it lists what the loop collected, and on cancellation the
 * partly written file is deleted and the exception rethrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace EvdaTra
{
    /// <summary>
    /// Writes the selected tools' settings of a migration pack to a pack file, as
    /// MigrationPackZipReader reads it: pack.xml with the selected tools, registry values, files and
    /// configuration file settings, and the files under their product folders.
    /// </summary>
    public class MigrationPackZipWriter
    {
        /// <summary>
        /// The V3 config file is read again each time a language pair collection is exported; the
        /// two folders are the roots that pack files are copied from.
        /// </summary>
        private string _v3ConfigFileLocation;
        private string _v3FolderLocation;
        private string _v4FolderLocation;

        public MigrationPackZipWriter(string v3ConfigFileLocation, string v3FolderLocation, string v4ConfigFileLocation, string v4FolderLocation)
        {
            _v3ConfigFileLocation = v3ConfigFileLocation;
            _v3FolderLocation = v3FolderLocation;
            _v4FolderLocation = v4FolderLocation;
        }

        /// <exception cref="OperationCanceledException">The work has been cancelled; no pack file is left.</exception>
        public void Write(MigrationPack migrationPack, HashSet<MigratedTool> selectedTools, string migrationPackFilePath, CancellationToken cancellationToken)
        {
            // Settings shared by several selected tools are written once; settings without a value are left out.
            HashSet<IMigrationPackConfigSetting> settings = new HashSet<IMigrationPackConfigSetting>(MigratedToolLibrary.Instance.ToolSettings
                .Where(t => selectedTools.Contains(t.Tool))
                .SelectMany(t => t.Settings)
                .Where(s => migrationPack.HasSetting(s) && migrationPack.GetSettingValue(s) != null));

            // These three elements collect entries during the loop and become children of the
            // MigrationPack root.
            XElement registrySettings = new XElement("RegistrySettings");
            XElement files = new XElement("Files");
            XElement configFileSettings = new XElement("ConfigFileSettings");
            // Created only when a setting for that file is met, so a config file entry is written
            // only when at least one of its settings was exported.
            JaldeNiaV3ConfigFile? v3ConfigFile = null;
            JaldeNiaV4ConfigFile? v4ConfigFile = null;
            // A new allocator for each call, shared by every file stored in this pack.
            MigrationPackZipPathAllocator pathAllocator = new MigrationPackZipPathAllocator();

            try
            {
                // FileMode.Create overwrites an existing file; disposing the archive finishes the
                // zip and closes the stream.
                using (ZipArchive archive = new ZipArchive(new FileStream(migrationPackFilePath, FileMode.Create), ZipArchiveMode.Create))
                {
                    foreach (IMigrationPackConfigSetting setting in settings)
                    {
                        // Cancellation is checked once per setting, so a folder's files are all
                        // copied before the next check.
                        if (cancellationToken.IsCancellationRequested)
                        {
                            throw new OperationCanceledException(cancellationToken);
                        }

                        object value = migrationPack.GetSettingValue(setting);
                        // The result of the lookup is ignored; the product matters only for the
                        // file cases.
                        MigratedToolLibrary.Instance.TryGetSettingProduct(setting, out MigratedProduct product);
                        // Matches the runtime type of the value; a value of any other type adds
                        // nothing to the pack.
                        switch (value)
                        {
                            case MigrationPackRegistryNormalSettingValue normalValue:
                                registrySettings.Add(RegistrySetting(setting, "normal", normalValue.Value));
                                break;
                            case MigrationPackRegistrySequenceSettingValues sequenceValues:
                                // Each item of a sequence gets its own element numbered by its
                                // position, so three values give seqno 0, 1 and 2 and their order
                                // can be rebuilt.
                                for (int i = 0; i < sequenceValues.Values.Count; i++)
                                {
                                    registrySettings.Add(RegistrySetting(setting, "sequence", sequenceValues.Values[i], new XAttribute("seqno", i)));
                                }
                                break;
                            case MigrationPackRegistryFileNameSettingValues fileNameValues:
                                foreach (MigrationPackRegistryFileNameSettingValue fileNameValue in fileNameValues.Values)
                                {
                                    registrySettings.Add(RegistrySetting(setting, "filename", fileNameValue.Value, new XAttribute("filename", fileNameValue.FileName)));
                                }
                                break;
                            case MigrationPackV3ConfigFileSettingValue v3SettingValue:
                                // The cast relies on the value type matching the setting's class;
                                // a mismatch throws InvalidCastException.
                                MigrationPackV3ConfigFileSetting v3Setting = (MigrationPackV3ConfigFileSetting)setting;
                                v3ConfigFile ??= new JaldeNiaV3ConfigFile();
                                v3ConfigFile.AddSetting(v3Setting.SectionName, v3Setting.Name, v3SettingValue.Value);
                                configFileSettings.Add(ConfigFileSetting(setting, MigrationHelpers.JaldeNiaConfigFileId));
                                break;
                            case MigrationPackV3ConfigFileLanguagePairCollectionValues:
                                v3ConfigFile ??= new JaldeNiaV3ConfigFile();
                                // The sections are copied from the V3 config file on disk, not
                                // from the pack's value.
                                foreach (JaldeNiaV3ConfigFile.LanguagePairSection section in new JaldeNiaV3ConfigFileReader().Read(_v3ConfigFileLocation).LanguagePairSections)
                                {
                                    v3ConfigFile.AddLanguagePairSection(section.Name, section.Contents);
                                }
                                configFileSettings.Add(ConfigFileSetting(setting, MigrationHelpers.JaldeNiaConfigFileId));
                                break;
                            case MigrationPackV4ConfigFileSettingValue v4SettingValue:
                                v4ConfigFile ??= new JaldeNiaV4ConfigFile();
                                v4ConfigFile.SetSetting(((MigrationPackV4ConfigFileSetting)setting).Name, v4SettingValue.Value);
                                configFileSettings.Add(ConfigFileSetting(setting, MigrationHelpers.JaldeNiaPlusConfigFileId));
                                break;
                            case MigrationPackV3ConfigFileValue:
                                MigrationPackV3ConfigFile fileSetting = (MigrationPackV3ConfigFile)setting;
                                string packPath = AddFile(archive, pathAllocator, product, setting.Id, fileSetting.RootFolder, "", fileSetting.RelativeFilePath);
                                // AddFile returns null for a file's default path; XElement skips
                                // null content, so packpath is then left out.
                                files.Add(new XElement("File", new XAttribute("id", setting.Id), packPath == null ? null : new XAttribute("packpath", packPath)));
                                break;
                            case MigrationPackConfigFileFolderValues folderValues:
                                MigrationPackConfigFileFolder folderSetting = (MigrationPackConfigFileFolder)setting;
                                foreach (string fileName in folderValues.FileNames)
                                {
                                    // Folder files are stored under the folder path plus "/",
                                    // while a single file keeps its relative path as given.
                                    string filePackPath = AddFile(archive, pathAllocator, product, setting.Id, folderSetting.RootFolder, folderSetting.RelativeFolderPath + "/", fileName);
                                    files.Add(new XElement("File", new XAttribute("id", setting.Id), new XAttribute("filename", fileName),
                                        filePackPath == null ? null : new XAttribute("packpath", filePackPath)));
                                }
                                break;
                        }
                    }

                    if (v3ConfigFile != null)
                    {
                        // Written after the loop, so the settings gathered across all tools end up
                        // in one entry per config file.
                        using (Stream stream = archive.CreateEntry(MigrationHelpers.GetConfigurationFileZipLocationByFileId(MigrationHelpers.JaldeNiaConfigFileId)).Open())
                        {
                            new JaldeNiaV3ConfigFileWriter().Write(stream, v3ConfigFile);
                        }
                    }

                    if (v4ConfigFile != null)
                    {
                        using (Stream stream = archive.CreateEntry(MigrationHelpers.GetConfigurationFileZipLocationByFileId(MigrationHelpers.JaldeNiaPlusConfigFileId)).Open())
                        {
                            new JaldeNiaV4ConfigFileWriter().Write(stream, v4ConfigFile);
                        }
                    }

                    // SelectedTools lists every selected tool, including tools that had no
                    // settings to export.
                    XElement packInfo = new XElement("MigrationPack",
                        new XElement("SelectedTools", selectedTools.Select(t => new XElement("Tool", new XAttribute("id", MigrationHelpers.GetToolIdForEnum(t))))),
                        registrySettings,
                        files,
                        configFileSettings);
                    using (Stream stream = archive.CreateEntry(MigrationHelpers.MigrationPackInfoFileName).Open())
                    {
                        packInfo.Save(stream);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // The using has already disposed the archive by the time this catch runs, so the
                // file is closed and can be deleted.
                File.Delete(migrationPackFilePath);
                throw;
            }
        }

        /// <summary>
        /// extra may be null, and XElement skips null content, so a normal value gets no extra
        /// attribute. The invariant culture keeps a number such as 1.5 from being written as 1,5.
        /// </summary>
        private static XElement RegistrySetting(IMigrationPackConfigSetting setting, string type, object value, XAttribute? extra = null)
        {
            return new XElement("RegistrySetting", new XAttribute("id", setting.Id), new XAttribute("type", type),
                new XAttribute("value", Convert.ToString(value, CultureInfo.InvariantCulture)), extra);
        }

        private static XElement ConfigFileSetting(IMigrationPackConfigSetting setting, string fileId)
        {
            return new XElement("Setting", new XAttribute("id", setting.Id), new XAttribute("fileid", fileId));
        }

        /// <summary>
        /// Stores a file under the path the allocator gives it. Returns that path relative to the
        /// folder the reader looks in, or null when it is the file's default path.
        /// </summary>
        private string? AddFile(ZipArchive archive, MigrationPackZipPathAllocator pathAllocator, MigratedProduct product, string settingId,
            MigrationPackFileRootFolder rootFolder, string relativeFolderPath, string fileName)
        {
            // Any root other than JaldeNiaFolder takes its files from the V4 folder.
            string rootFolderPath = rootFolder == MigrationPackFileRootFolder.JaldeNiaFolder ? _v3FolderLocation : _v4FolderLocation;
            string zipPath = pathAllocator.AllocatePath(product, settingId, relativeFolderPath + fileName, out bool isDefaultPath);
            // The source path on disk joins the root folder, the relative folder and the file
            // name.
            archive.CreateEntryFromFile(Path.Combine(rootFolderPath, relativeFolderPath + fileName), zipPath);

            // Backslashes become "/" to match the zip path. Example: with a product folder name X,
            // the relative folder "Dict/" and the allocated path "X/Dict/words2.txt", the reader
            // folder is "X/Dict/" and the result is "words2.txt". This relies on the allocated
            // path starting with the reader folder.
            string readerFolder = MigrationHelpers.GetProductFolderNameForEnum(product) + "/" + relativeFolderPath.Replace('\\', '/');
            return isDefaultPath ? null : zipPath.Substring(readerFolder.Length);
        }
    }
}
