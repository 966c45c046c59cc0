/*
 * Loads a zipped migration pack into a MigrationPack object. The archive is opened, its pack.xml
 * is parsed, and four sections of that XML are read in a fixed order into one shared MigrationPack
 * instance: selected tools, registry settings, file settings, then config file settings. Setting
 * ids from the XML are resolved through MigratedToolLibrary.Instance, and ids it does not know are
 * skipped silently. A known id with the wrong setting type, a missing required attribute, or a
 * referenced zip entry that is absent raises MigrationPackReadingException. Entries that share a
 * setting id are grouped in dictionaries first and become one collection value per setting once
 * the whole node list is scanned. The cancellation token is checked only between stages.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Xml;
using Microsoft.Win32;

namespace EvdaTra
{
    /// <summary>
    /// Class for reading migration packs to memory.
    /// </summary>
    public class MigrationPackZipReader
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MigrationPackZipReader"/> class.
        /// </summary>
        public MigrationPackZipReader()
        {
        }

        /// <summary>
        /// Reads the specified migration pack file.
        /// </summary>
        /// <param name="migrationPackFilePath">The migration pack file path.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Instance of the migration pack class with information from the migration pack.</returns>
        /// <exception cref="MigrationPackReadingException">Generic migration pack reading error.</exception>
        /// <exception cref="MigrationPackMissingInfoFileException">The info file is missing in the migration pack.</exception>
        /// <exception cref="OperationCanceledException">The work has been cancelled by cancellation token.</exception>
        public MigrationPack Read(string migrationPackFilePath, CancellationToken cancellationToken)
        {
            // The archive stays open only inside this block, so every entry lookup and every
            // config file stream opened by the helpers must finish before Read returns. Errors
            // from opening the file itself, such as a missing path or a file that is not a zip,
            // come straight from ZipFile and are not wrapped in MigrationPackReadingException.
            using (ZipArchive archive = ZipFile.OpenRead(migrationPackFilePath))
            {
                return ReadMigrationPackInfoFile(archive, cancellationToken);
            }
        }

        /// <summary>
        /// Runs the read stages in sequence and polls the token before the first stage, between
        /// stages and after the last one. A cancellation request therefore takes effect at the next
        /// stage boundary; a stage that is already running always finishes. Because cancellation
        /// throws, the partly filled MigrationPack is never returned.
        /// </summary>
        private MigrationPack ReadMigrationPackInfoFile(ZipArchive archive, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                throw new OperationCanceledException(cancellationToken);
            }

            // pack.xml must sit at the archive root under exactly this entry name; without it
            // nothing else in the archive is read.
            ZipArchiveEntry zipEntryPackXml = archive.GetEntry("pack.xml");
            if (zipEntryPackXml == null)
            {
                throw new MigrationPackMissingInfoFileException();
            }

            if (cancellationToken.IsCancellationRequested)
            {
                throw new OperationCanceledException(cancellationToken);
            }

            XmlDocument xDoc = new XmlDocument();
            // With no resolver, the document does not fetch external DTDs or entities that
            // pack.xml might reference, so loading needs nothing beyond the zip entry itself.
            xDoc.XmlResolver = null;
            // The entry stream is disposed as soon as Load returns, because the whole XML is then
            // held in memory. Malformed XML surfaces as the XmlException thrown by Load.
            using (Stream packXmlStream = zipEntryPackXml.Open())
            {
                xDoc.Load(packXmlStream);
            }

            if (cancellationToken.IsCancellationRequested)
            {
                throw new OperationCanceledException(cancellationToken);
            }

            // Every stage below writes into this one instance.
            MigrationPack migrationPack = new MigrationPack();
            ReadToolList(xDoc, migrationPack);

            if (cancellationToken.IsCancellationRequested)
            {
                throw new OperationCanceledException(cancellationToken);
            }

            ReadRegistrySettings(xDoc, migrationPack);

            if (cancellationToken.IsCancellationRequested)
            {
                throw new OperationCanceledException(cancellationToken);
            }

            ReadFileSettings(xDoc, archive, migrationPack);

            if (cancellationToken.IsCancellationRequested)
            {
                throw new OperationCanceledException(cancellationToken);
            }

            ReadConfigFileSettings(xDoc, archive, migrationPack);

            if (cancellationToken.IsCancellationRequested)
            {
                throw new OperationCanceledException(cancellationToken);
            }

            return migrationPack;
        }

        /// <summary>
        /// Works in two passes. The first pass groups settings by the zip path of their config
        /// file, so each file is opened and parsed once no matter how many settings point to it.
        /// For example, three Setting nodes whose fileids resolve to the same path give one
        /// dictionary entry holding three settings, and that file is parsed once. The second pass
        /// parses each grouped file with the reader for its product and copies the matching values
        /// into the pack.
        /// </summary>
        private void ReadConfigFileSettings(XmlDocument xDoc, ZipArchive archive, MigrationPack migrationPack)
        {
            XmlNodeList nodeListConfigFileSettings = xDoc.SelectNodes("/MigrationPack/ConfigFileSettings/Setting");
            // When the document has no matching nodes, the list is empty and the loop adds
            // nothing.
            if (nodeListConfigFileSettings == null)
            {
                return;
            }

            // Keys are compared ignoring case, so fileids that resolve to paths differing only in
            // case share one entry. The first spelling seen is the one used for the entry lookup.
            Dictionary<string, Tuple<MigratedProduct, List<IMigrationPackConfigSetting>>> productFilesInMigrationPack =
                new Dictionary<string, Tuple<MigratedProduct, List<IMigrationPackConfigSetting>>>(
                    StringComparer.OrdinalIgnoreCase);

            foreach (XmlNode nodeConfigSetting in nodeListConfigFileSettings)
            {
                // A node without an id is skipped silently, whereas a node that has an id but no
                // fileid fails the whole read.
                string? id = nodeConfigSetting.Attributes?["id"]?.Value;
                if (id == null)
                {
                    continue;
                }

                string? fileIdAsString = nodeConfigSetting.Attributes?["fileid"]?.Value;
                // The fileid is checked before the id is looked up in the library, so a node with
                // an unknown id but no fileid still throws.
                if (string.IsNullOrEmpty(fileIdAsString))
                {
                    throw new MigrationPackReadingException("Parameter 'fileid' for config file setting '" + id +
                                                            "' is missing or invalid.");
                }

                // Both the zip location and the product come from the fileid alone, not from the
                // setting.
                string? fileInPackPath = MigrationHelpers.GetConfigurationFileZipLocationByFileId(fileIdAsString);
                MigratedProduct configFileProduct = MigrationHelpers.GetConfigurationFileProductByFileId(fileIdAsString);
                MigrationSettingInfo? setting = MigratedToolLibrary.Instance.GetSettingInfo(id);
                // Unknown ids are dropped here, after the fileid has already been validated.
                if (setting == null)
                {
                    continue;
                }

                // The zip entry for a path already in the dictionary was verified the first time
                // that path was seen, so later settings for the same file are only appended.
                if (productFilesInMigrationPack.TryGetValue(fileInPackPath, out var productFileInfo))
                {
                    productFileInfo.Item2.Add(setting.Setting);
                    continue;
                }

                // It's a new product configuration file

                var zipArchiveEntry = archive.GetEntry(fileInPackPath);
                // A missing config file fails the read and names the first setting that referred
                // to it.
                if (zipArchiveEntry == null)
                {
                    throw new MigrationPackReadingException(
                        $"Configuration file '{fileInPackPath}' for config file setting '{id}' is missing in the migration pack.");
                }

                productFileInfo =
                    new Tuple<MigratedProduct, List<IMigrationPackConfigSetting>>(configFileProduct,
                        new List<IMigrationPackConfigSetting>
                        {
                            setting.Setting
                        });

                productFilesInMigrationPack.Add(fileInPackPath, productFileInfo);
            }

            // One reader of each kind is created up front and reused for every grouped file.
            JaldeNiaV3ConfigFileReader jaldeNiaV3ConfigFileReader = new JaldeNiaV3ConfigFileReader();
            JaldeNiaV4ConfigFileReader jaldeNiaV4ConfigFileReader = new JaldeNiaV4ConfigFileReader();

            foreach (KeyValuePair<string, Tuple<MigratedProduct, List<IMigrationPackConfigSetting>>> productFile in
                     productFilesInMigrationPack)
            {
                string fileInPackPath = productFile.Key;
                MigratedProduct product = productFile.Value.Item1;
                List<IMigrationPackConfigSetting> settingsInFile = productFile.Value.Item2;
                // This lookup uses the same key that passed the existence check in the first pass,
                // so the entry is present.
                ZipArchiveEntry productFileZipArchiveEntry = archive.GetEntry(fileInPackPath);
                // Files belonging to any product other than these two are never opened, and their
                // settings produce no values.
                if (product == MigratedProduct.JaldeNia)
                {
                    // The entry stream goes straight to the reader, which parses the whole file
                    // once for all of its settings.
                    JaldeNiaV3ConfigFile jaldeNiaV3ConfigFile =
                        jaldeNiaV3ConfigFileReader.Read(productFileZipArchiveEntry.Open());
                    // The list may hold other setting kinds. Only the two V3 kinds are handled,
                    // and any others are passed over without error.
                    foreach (IMigrationPackConfigSetting configFileSetting in settingsInFile)
                    {
                        if (configFileSetting is MigrationPackV3ConfigFileSetting v3ConfigFileSetting)
                        {
                            AddV3ConfigFileSetting(jaldeNiaV3ConfigFile, v3ConfigFileSetting, migrationPack);
                        }
                        else if (configFileSetting is MigrationPackV3ConfigFileLanguagePairCollection
                                 v3ConfigFileLanguagePairSetting)
                        {
                            AddV3ConfigFileLanguagePairCollection(jaldeNiaV3ConfigFile,
                                v3ConfigFileLanguagePairSetting,
                                migrationPack);
                        }
                    }
                }
                else if (product == MigratedProduct.JaldeNiaPlus)
                {
                    JaldeNiaV4ConfigFile jaldeNiaV4ConfigFile =
                        jaldeNiaV4ConfigFileReader.Read(productFileZipArchiveEntry.Open());
                    // Only MigrationPackV4ConfigFileSetting is handled for this product; other
                    // kinds in the list are ignored.
                    foreach (IMigrationPackConfigSetting configFileSetting in settingsInFile)
                    {
                        if (configFileSetting is MigrationPackV4ConfigFileSetting v4ConfigFileSetting)
                        {
                            AddV4ConfigFileSetting(jaldeNiaV4ConfigFile, v4ConfigFileSetting, migrationPack);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks the value up by section name and setting name in the parsed V3 file. If the file
        /// does not contain it, nothing is stored, so the pack simply has no value for that setting
        /// rather than a null or empty one.
        /// </summary>
        private void AddV3ConfigFileSetting(
            JaldeNiaV3ConfigFile configFile,
            MigrationPackV3ConfigFileSetting configFileSetting,
            MigrationPack migrationPack)
        {
            string? value = configFile.GetSettingValue(configFileSetting.SectionName, configFileSetting.Name);
            if (value == null)
            {
                // Not there, move on...
                return;
            }

            MigrationPackV3ConfigFileSettingValue settingValue = new MigrationPackV3ConfigFileSettingValue(
                value);
            migrationPack.AddSettingValue(configFileSetting, settingValue);
        }

        /// <summary>
        /// Same as the V3 case, except that the V4 lookup uses only the setting name, with no
        /// section. A missing value again leaves the setting absent from the pack.
        /// </summary>
        private void AddV4ConfigFileSetting(
            JaldeNiaV4ConfigFile configFile,
            MigrationPackV4ConfigFileSetting configFileSetting,
            MigrationPack migrationPack)
        {
            string? value = configFile.GetSettingValue(configFileSetting.Name);
            if (value == null)
            {
                // Not there, move on...
                return;
            }

            MigrationPackV4ConfigFileSettingValue settingValue = new MigrationPackV4ConfigFileSettingValue(
                value);
            migrationPack.AddSettingValue(configFileSetting, settingValue);
        }

        /// <summary>
        /// Builds the value from the name of every language pair section in the parsed file, in the
        /// file's order. Unlike the single-value methods, this always stores a value, even an empty
        /// list when the file has no such sections.
        /// </summary>
        private void AddV3ConfigFileLanguagePairCollection(
            JaldeNiaV3ConfigFile configFile,
            MigrationPackV3ConfigFileLanguagePairCollection configFileSetting,
            MigrationPack migrationPack)
        {
            MigrationPackV3ConfigFileLanguagePairCollectionValues collectionValues =
                new MigrationPackV3ConfigFileLanguagePairCollectionValues(configFile.LanguagePairSections
                    .Select(s =>
                        new MigrationPackV3ConfigFileLanguagePairCollectionValue(
                            s.Name)).ToList());
            migrationPack.AddSettingValue(configFileSetting, collectionValues);
        }

        /// <summary>
        /// Each File node's id decides between two setting kinds. A single config file is checked
        /// and added at once. Folder entries are collected per setting so that all files of one
        /// folder become a single value after the loop. A known id of any other setting kind
        /// throws.
        /// </summary>
        private void ReadFileSettings(XmlDocument xDoc, ZipArchive archive, MigrationPack migrationPack)
        {
            XmlNodeList nodeListFiles = xDoc.SelectNodes("/MigrationPack/Files/File");
            if (nodeListFiles == null)
            {
                return;
            }

            // Created lazily on the first folder entry and left null when there is none, in which
            // case the final loop is skipped. Keys are MigrationSettingInfo objects, so grouping
            // depends on how that type compares for equality.
            Dictionary<MigrationSettingInfo, List<Tuple<string, string>>>? folderStorageSettings = null;

            foreach (XmlNode nodeFile in nodeListFiles)
            {
                string? id = nodeFile.Attributes?["id"]?.Value;
                if (id == null)
                {
                    continue;
                }

                MigrationSettingInfo? setting = MigratedToolLibrary.Instance.GetSettingInfo(id);
                if (setting == null)
                {
                    continue;
                }

                if (setting.Setting is MigrationPackV3ConfigFile)
                {
                    // The packpath attribute is optional here; when it is absent, AddConfigFile
                    // looks in the default location.
                    AddConfigFile(
                        (MigrationPackV3ConfigFile)setting.Setting,
                        setting.Product,
                        nodeFile.Attributes?["packpath"]?.Value,
                        archive,
                        migrationPack);
                    continue;
                }

                if (setting.Setting is MigrationPackConfigFileFolder)
                {
                    string? fileName = nodeFile.Attributes?["filename"]?.Value;
                    // A folder entry must name its file, while packpath stays optional and may be
                    // null.
                    if (string.IsNullOrEmpty(fileName))
                    {
                        throw new MigrationPackReadingException("Parameter 'filename' for file setting '" + id +
                                                                "' is missing or invalid.");
                    }

                    string? packPath = nodeFile.Attributes?["packpath"]?.Value;

                    // Item1 holds the original file name and Item2 the optional alternative name
                    // under which the file is stored in the pack.
                    Tuple<string, string> folderStorageItem = new Tuple<string, string>(fileName, packPath);
                    // The first folder entry creates and seeds the dictionary in one step; later
                    // entries either join an existing setting's list or start a new one.
                    if (folderStorageSettings == null)
                    {
                        folderStorageSettings =
                            new Dictionary<MigrationSettingInfo, List<Tuple<string, string>>>();
                        folderStorageSettings.Add(setting, new List<Tuple<string, string>>() { folderStorageItem, });
                    }
                    else
                    {
                        if (folderStorageSettings.TryGetValue(setting, out List<Tuple<string, string>>? values))
                        {
                            values.Add(folderStorageItem);
                        }
                        else
                        {
                            folderStorageSettings.Add(setting, new List<Tuple<string, string>>() { folderStorageItem, });
                        }
                    }

                    continue;
                }

                // Reached only for ids the library knows whose setting is neither a single config
                // file nor a folder.
                throw new MigrationPackReadingException("Incorrect setting type for setting ID '" + id +
                                                        "', expected - MigrationPackV3ConfigFile or MigrationPackV3ConfigFileFolder.");
            }

            if (folderStorageSettings != null)
            {
                foreach (var folderStorageSetting in folderStorageSettings)
                {
                    AddConfigFileFolder(
                        (MigrationPackConfigFileFolder)folderStorageSetting.Key.Setting,
                        folderStorageSetting.Key.Product,
                        folderStorageSetting.Value,
                        archive,
                        migrationPack);
                }
            }
        }

        /// <summary>
        /// Builds a base path from the product folder name and the setting's relative folder, with
        /// backslashes turned into slashes. Each file is expected at base/filename, or at
        /// base/packpath when a packpath is given. For example, product folder P, relative folder
        /// a\b, filename x.cfg and packpath y.cfg give base P/a/b, default P/a/b/x.cfg and actual
        /// P/a/b/y.cfg, and a mapping between the two is recorded. The stored value always lists
        /// the original file names.
        /// </summary>
        private void AddConfigFileFolder(
            MigrationPackConfigFileFolder configFileFolderSetting,
            MigratedProduct product,
            List<Tuple<string, string>> values,
            ZipArchive archive,
            MigrationPack migrationPack)
        {
            List<string> fileNames = new List<string>(values.Count);

            string configFileFolderSettingRelativePath =
                NormalizeZipPath(configFileFolderSetting.RelativeFolderPath);

            string filePathBase =
                MigrationHelpers.GetProductFolderNameForEnum(product) +
                "/" + configFileFolderSettingRelativePath;

            foreach (Tuple<string, string> item in values)
            {
                string fileInPackPath;
                string fileNameInFolderPath = filePathBase + "/" + item.Item1;
                if (string.IsNullOrEmpty(item.Item2))
                {
                    fileInPackPath = fileNameInFolderPath;
                }
                else
                {
                    // A packpath is taken relative to the same folder base, not to the archive
                    // root.
                    fileInPackPath = filePathBase + "/" + item.Item2;
                }

                var zipArchiveEntry = archive.GetEntry(fileInPackPath);
                // The first missing file aborts the read before any value is stored for this
                // setting.
                if (zipArchiveEntry == null)
                {
                    throw new MigrationPackReadingException(
                        $"File '{fileInPackPath}' for file setting '{configFileFolderSetting.Id}' is missing in the migration pack.");
                }

                fileNames.Add(item.Item1);

                // A mapping is recorded only when the stored location really differs, ignoring
                // case. A packpath equal to the file name adds none.
                if (!string.Equals(fileInPackPath, fileNameInFolderPath, StringComparison.OrdinalIgnoreCase))
                {
                    migrationPack.AddFileStorageMapping(configFileFolderSetting.Id, fileNameInFolderPath, fileInPackPath);
                }
            }

            MigrationPackConfigFileFolderValues migrationPackValue = new MigrationPackConfigFileFolderValues(fileNames);

            migrationPack.AddSettingValue(configFileFolderSetting, migrationPackValue);
        }

        /// <summary>
        /// Expects the file at productFolder/RelativeFilePath, or at productFolder/packPath when a
        /// packpath is given, and fails if that entry is absent. The stored value is the relative
        /// file path. Unlike the folder case, the mapping here pairs the relative file path with
        /// the raw packpath, without the product folder prefix.
        /// </summary>
        private void AddConfigFile(
            MigrationPackV3ConfigFile configFileSetting,
            MigratedProduct product,
            string? packPath,
            ZipArchive archive,
            MigrationPack migrationPack)
        {
            string fileInPackPath;
            string productFolderName = MigrationHelpers.GetProductFolderNameForEnum(product);
            string fileNameInFolderPath = productFolderName + "/" + configFileSetting.RelativeFilePath;
            if (string.IsNullOrEmpty(packPath))
            {
                fileInPackPath = fileNameInFolderPath;
            }
            else
            {
                fileInPackPath = productFolderName + "/" + packPath;
            }

            var zipArchiveEntry = archive.GetEntry(fileInPackPath);
            if (zipArchiveEntry == null)
            {
                throw new MigrationPackReadingException(
                    $"File '{fileInPackPath}' for file setting '{configFileSetting.Id}' is missing in the migration pack.");
            }

            MigrationPackV3ConfigFileValue migrationPackValue =
                new MigrationPackV3ConfigFileValue(configFileSetting.RelativeFilePath);

            migrationPack.AddSettingValue(configFileSetting, migrationPackValue);

            // When packPath is null or empty both paths are identical, so a mapping is only added
            // when packPath has a value.
            if (!string.Equals(fileInPackPath, fileNameInFolderPath, StringComparison.OrdinalIgnoreCase))
            {
                migrationPack.AddFileStorageMapping(configFileSetting.Id, configFileSetting.RelativeFilePath,
                    packPath);
            }
        }

        /// <summary>
        /// Every RegistrySetting node needs both an id and a value, and its type attribute chooses
        /// how it is read. Normal settings are added immediately, while filename and sequence
        /// entries are grouped by id, compared case-sensitively, and added after the loop. Nodes
        /// whose type is missing or unrecognised are ignored. Example: two sequence nodes for id S,
        /// with seqno 2 and value b and with seqno 1 and value a, form one list that is later
        /// sorted to a, b.
        /// </summary>
        private void ReadRegistrySettings(XmlDocument xDoc, MigrationPack migrationPack)
        {
            XmlNodeList registrySettingNodeList = xDoc.SelectNodes("/MigrationPack/RegistrySettings/RegistrySetting");
            if (registrySettingNodeList == null)
            {
                return;
            }

            Dictionary<string, List<Tuple<string, string>>>? registryFilenameSettings = null;
            Dictionary<string, List<Tuple<int, string>>>? registrySequenceSettings = null;

            foreach (XmlNode node in registrySettingNodeList)
            {
                string? id = node.Attributes?["id"]?.Value;
                string? value = node.Attributes?["value"]?.Value;

                // A node missing either attribute is skipped silently, before its type is even
                // read.
                if (id == null || value == null)
                {
                    continue;
                }

                string? type = node.Attributes?["type"]?.Value;

                // The type name is matched ignoring case, so Normal and NORMAL are treated alike.
                if (string.Equals(type, "normal", StringComparison.OrdinalIgnoreCase))
                {
                    AddNormalRegistrySetting(id, value, migrationPack);
                }
                else if (string.Equals(type, "filename", StringComparison.OrdinalIgnoreCase))
                {
                    // Both grouping dictionaries are created only when their type first appears,
                    // and stay null otherwise.
                    if (registryFilenameSettings == null)
                    {
                        registryFilenameSettings =
                            new Dictionary<string, List<Tuple<string, string>>>(
                                StringComparer.Ordinal);
                    }

                    string? fileName = node.Attributes?["filename"]?.Value;
                    // A filename must be present and non-empty. The seqno below only has to be
                    // present; an empty seqno then fails to parse.
                    if (string.IsNullOrEmpty(fileName))
                    {
                        throw new MigrationPackReadingException("Parameter 'filename' for registry filename setting '" +
                                                                id +
                                                                "' is invalid.");
                    }

                    Tuple<string, string> registryFilenameSetting = new Tuple<string, string>(fileName, value);
                    List<Tuple<string, string>>? registryFilenameSettingsList;
                    if (registryFilenameSettings.TryGetValue(id, out registryFilenameSettingsList))
                    {
                        registryFilenameSettingsList.Add(registryFilenameSetting);
                    }
                    else
                    {
                        registryFilenameSettings.Add(id, new List<Tuple<string, string>>()
                        {
                            registryFilenameSetting,
                        });
                    }
                }
                else if (string.Equals(type, "sequence", StringComparison.OrdinalIgnoreCase))
                {
                    if (registrySequenceSettings == null)
                    {
                        registrySequenceSettings =
                            new Dictionary<string, List<Tuple<int, string>>>(
                                StringComparer.Ordinal);
                    }

                    string? sequenceNumberString = node.Attributes?["seqno"]?.Value;
                    if (sequenceNumberString == null)
                    {
                        throw new MigrationPackReadingException("Parameter 'seqno' for registry sequence setting '" +
                                                                id +
                                                                "' is invalid.");
                    }

                    int sequenceNumber;
                    // Parsing uses the default integer style, so surrounding whitespace and a
                    // leading sign are accepted: -3 is valid, while 1.0 or 0x10 is rejected.
                    if (!int.TryParse(sequenceNumberString, out sequenceNumber))
                    {
                        throw new MigrationPackReadingException("Parameter 'seqno' for registry sequence setting '" +
                                                                id + "' is not a valid integer.");
                    }

                    Tuple<int, string> sequenceRegistrySetting = new Tuple<int, string>(sequenceNumber, value);

                    List<Tuple<int, string>>? sequenceRegistryValues;
                    if (registrySequenceSettings.TryGetValue(id, out sequenceRegistryValues))
                    {
                        sequenceRegistryValues.Add(sequenceRegistrySetting);
                    }
                    else
                    {
                        registrySequenceSettings.Add(id, new List<Tuple<int, string>>()
                        {
                            sequenceRegistrySetting,
                        });
                    }
                }
            }

            // All filename groups are added before any sequence group; within each kind, the order
            // is that of the dictionary enumeration.
            if (registryFilenameSettings != null)
            {
                foreach (var registryFilenameSetting in registryFilenameSettings)
                {
                    AddFilenameRegistrySetting(registryFilenameSetting.Key, registryFilenameSetting.Value,
                        migrationPack);
                }
            }

            if (registrySequenceSettings != null)
            {
                foreach (var registrySequenceSetting in registrySequenceSettings)
                {
                    AddSequenceRegistrySetting(registrySequenceSetting.Key, registrySequenceSetting.Value,
                        migrationPack);
                }
            }
        }

        /// <summary>
        /// Skips unknown ids and throws for any setting that is not a sequence setting. The values
        /// are sorted by sequence number, then each one is converted according to the setting's
        /// registry type: String values are kept as text and DWord values are parsed to int.
        /// List.Sort is not stable, so entries sharing a sequence number can end up in either
        /// order.
        /// </summary>
        private void AddSequenceRegistrySetting(string settingId, List<Tuple<int, string>> values,
            MigrationPack migrationPack)
        {
            MigrationSettingInfo? migrationSettingInfo = MigratedToolLibrary.Instance.GetSettingInfo(settingId);
            if (migrationSettingInfo == null)
            {
                return;
            }

            if (migrationSettingInfo.Setting is not MigrationPackRegistrySequenceSetting migrationPackSetting)
            {
                throw new MigrationPackReadingException("Incorrect setting type for setting ID '" + settingId +
                                                        "', expected - MigrationPackRegistrySequenceSetting.");
            }

            // A single entry needs no sorting.
            if (values.Count > 1)
            {
                // sort them by sequence number
                values.Sort((x, y) => x.Item1.CompareTo(y.Item1));
            }

            // Holds strings or boxed ints. Because the type belongs to the setting, every item in
            // one list is of the same kind.
            List<object> settingValues = new List<object>(values.Count);

            foreach (var item in values)
            {
                if (migrationPackSetting.Type == RegistryValueKind.String)
                {
                    settingValues.Add(item.Item2);
                }
                else if (migrationPackSetting.Type == RegistryValueKind.DWord)
                {
                    int intValue;
                    // One value that fails to convert aborts the whole read, not just this
                    // setting.
                    if (!int.TryParse(item.Item2, out intValue))
                    {
                        throw new MigrationPackReadingException(
                            $"Cannot convert registry value '{item.Item2}' for parameter '{migrationPackSetting.BaseName}' to an integer.");
                    }

                    settingValues.Add(intValue);
                }
                else
                {
                    throw new MigrationPackReadingException(
                        $"Type '{migrationPackSetting.Type}' of parameter '{migrationPackSetting.BaseName}' is not supported.");
                }
            }

            MigrationPackRegistrySequenceSettingValues migrationPackValue =
                new MigrationPackRegistrySequenceSettingValues(settingValues);

            migrationPack.AddSettingValue(migrationSettingInfo.Setting, migrationPackValue);
        }

        /// <summary>
        /// Skips unknown ids and throws on a wrong setting type. Each (file name, value) pair
        /// becomes one value in the order the nodes appeared, with no type conversion.
        /// </summary>
        private void AddFilenameRegistrySetting(string settingId, List<Tuple<string, string>> values,
            MigrationPack migrationPack)
        {
            MigrationSettingInfo? migrationSettingInfo = MigratedToolLibrary.Instance.GetSettingInfo(settingId);
            if (migrationSettingInfo == null)
            {
                return;
            }

            if (migrationSettingInfo.Setting is not MigrationPackRegistryFileNameSetting)
            {
                throw new MigrationPackReadingException("Incorrect setting type for setting ID '" + settingId +
                                                        "', expected - MigrationPackRegistryFileNameSetting.");
            }

            MigrationPackRegistryFileNameSettingValues migrationPackValue =
                new MigrationPackRegistryFileNameSettingValues(values
                    .Select(x => new MigrationPackRegistryFileNameSettingValue(x.Item1, x.Item2))
                    .ToList());

            migrationPack.AddSettingValue(migrationSettingInfo.Setting, migrationPackValue);
        }

        /// <summary>
        /// Stores one value per node. A String setting keeps the text as it is, and a DWord setting
        /// parses it: 42 becomes the integer 42, while 0x2A fails and throws. Any other registry
        /// type is rejected.
        /// </summary>
        private void AddNormalRegistrySetting(string settingId, string value, MigrationPack migrationPack)
        {
            MigrationSettingInfo? migrationSettingInfo = MigratedToolLibrary.Instance.GetSettingInfo(settingId);
            if (migrationSettingInfo == null)
            {
                return;
            }

            if (migrationSettingInfo.Setting is not MigrationPackRegistryNormalSetting migrationPackSetting)
            {
                throw new MigrationPackReadingException("Incorrect setting type for setting ID '" + settingId +
                                                        "', expected - MigrationPackRegistryNormalSetting.");
            }

            if (migrationPackSetting.Type == RegistryValueKind.String)
            {
                MigrationPackRegistryNormalSettingValue migrationPackValue =
                    new MigrationPackRegistryNormalSettingValue(value);

                migrationPack.AddSettingValue(migrationSettingInfo.Setting, migrationPackValue);
            }
            else if (migrationPackSetting.Type == RegistryValueKind.DWord)
            {
                int intValue;
                if (!int.TryParse(value, out intValue))
                {
                    throw new MigrationPackReadingException(
                        $"Cannot convert registry value '{value}' for parameter '{migrationPackSetting.Name}' to an integer.");
                }

                MigrationPackRegistryNormalSettingValue migrationPackValue =
                    new MigrationPackRegistryNormalSettingValue(intValue);

                migrationPack.AddSettingValue(migrationSettingInfo.Setting, migrationPackValue);
            }
            else
            {
                throw new MigrationPackReadingException(
                    $"Type '{migrationPackSetting.Type}' of parameter '{migrationPackSetting.Name}' is not supported.");
            }
        }

        /// <summary>
        /// Tools is assigned only when the SelectedTools element exists; otherwise the pack keeps
        /// whatever tool list it started with. The names of the child elements are not checked, so
        /// any child element that carries an id attribute counts.
        /// </summary>
        private void ReadToolList(XmlDocument xDoc, MigrationPack migrationPack)
        {
            XmlNode? xmlNodeSelectedTools = xDoc.SelectSingleNode("/MigrationPack/SelectedTools");
            if (xmlNodeSelectedTools == null)
            {
                return;
            }

            // A set removes duplicate tool ids. Ids that map to Unknown or None are dropped, and
            // non-element children such as comments are ignored.
            HashSet<MigratedTool> tools = new HashSet<MigratedTool>();

            foreach (XmlNode childNode in xmlNodeSelectedTools.ChildNodes)
            {
                if (childNode.NodeType == XmlNodeType.Element)
                {
                    string? id = childNode.Attributes?["id"]?.Value;
                    if (id != null)
                    {
                        MigratedTool tool = MigrationHelpers.GetEnumValueForToolId(id);
                        if (tool != MigratedTool.Unknown && tool != MigratedTool.None)
                        {
                            tools.Add(tool);
                        }
                    }
                }
            }

            migrationPack.Tools = tools;
        }

        /// <summary>
        /// Zip entry names use forward slashes and GetEntry compares names literally, so a
        /// Windows-style relative folder has to be converted before it can match. Only the folder
        /// setting path goes through this conversion.
        /// </summary>
        private string NormalizeZipPath(string path)
        {
            return path.Replace('\\', '/');
        }
    }
}
