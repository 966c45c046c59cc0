using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Win32;

namespace EvdaTra
{
	/// <summary>
	/// Reads migration pack setting values of this machine.
	/// </summary>
	public class MigrationPackSystemReader
	{
		private string _v3ConfigFileLocation;
		private string _v3FolderLocation;
		private string _v4ConfigFileLocation;
		private string _v4FolderLocation;
		private Dictionary<RegistryHive, List<IMigrationPackConfigSetting>> _registrySettingsGroupedByHive = new Dictionary<RegistryHive, List<IMigrationPackConfigSetting>>();
		private List<IMigrationPackConfigSetting> _v3MainConfigFileSettings = new List<IMigrationPackConfigSetting>();
		private List<IMigrationPackConfigSetting> _v4MainConfigFileSettings = new List<IMigrationPackConfigSetting>();
		private List<IMigrationPackConfigSetting> _otherSettings = new List<IMigrationPackConfigSetting>();

		public MigrationPackSystemReader(string v3ConfigFileLocation, string v3FolderLocation, string v4ConfigFileLocation, string v4FolderLocation)
		{
			_v3ConfigFileLocation = v3ConfigFileLocation;
			_v3FolderLocation = v3FolderLocation;
			_v4ConfigFileLocation = v4ConfigFileLocation;
			_v4FolderLocation = v4FolderLocation;
		}

		/// <summary>
		/// Reads from the system.
		/// </summary>
		/// <returns>Read content.</returns>
		/// <exception cref="OperationCanceledException">The operation was canceled.</exception>
		public MigrationPack Read(CancellationToken cancellationToken)
		{
			// Cancellation is checked between whole phases only, so a phase that has started
			// always runs to completion before the token is seen again.
			if(cancellationToken.IsCancellationRequested)
				throw new OperationCanceledException(cancellationToken);

			ReadOnlyCollection<MigratedToolInfo> allKnownTools = MigratedToolLibrary.Instance.ToolSettings;

			// The groups must be rebuilt before any read step, because every reader below iterates
			// only the lists built here.
			CreateSettingGroups(allKnownTools);
			if(cancellationToken.IsCancellationRequested)
				throw new OperationCanceledException(cancellationToken);

			// A new pack is made on each call, so a canceled read never hands back a partially
			// filled pack.
			MigrationPack migrationPack = new MigrationPack();

			// Registry settings are read first; a setting is added to the pack by exactly one of
			// these steps, since the grouping puts each distinct setting into a single list.
			ReadRegistrySettings(migrationPack);
			if(cancellationToken.IsCancellationRequested)
				throw new OperationCanceledException(cancellationToken);

			ReadV3ConfigFileSettings(migrationPack);
			if(cancellationToken.IsCancellationRequested)
				throw new OperationCanceledException(cancellationToken);

			ReadV4ConfigFileSettings(migrationPack);
			if(cancellationToken.IsCancellationRequested)
				throw new OperationCanceledException(cancellationToken);

			ReadOtherSettings(migrationPack);
			if(cancellationToken.IsCancellationRequested)
				throw new OperationCanceledException(cancellationToken);

			// The tool list is derived from the values already stored in the pack, so it must come
			// after every read step.
			SetToolList(migrationPack);
			return migrationPack;
		}

		/// <summary>
		/// Reads data from not Registry and not config files.
		/// </summary>
		/// <param name="migrationPack">The migration pack to read the data to.</param>
		private void ReadOtherSettings(MigrationPack migrationPack)
		{
			foreach(IMigrationPackConfigSetting configSetting in _otherSettings)
			{
				// Only a single file that exists yields a value, and the value keeps just the file
				// name, not the full path; a missing root folder or file records null.
				MigrationPackV3ConfigFile migrationPackV3ConfigFileSetting = configSetting as MigrationPackV3ConfigFile;
				if(migrationPackV3ConfigFileSetting != null)
				{
					string fullFilePath = GetFullFileOrFolderPath(migrationPackV3ConfigFileSetting.RootFolder, migrationPackV3ConfigFileSetting.RelativeFilePath);
					if(fullFilePath != null && File.Exists(fullFilePath))
					{
						migrationPack.AddSettingValue(configSetting, new MigrationPackV3ConfigFileValue(Path.GetFileName(fullFilePath)));
					}
					else
					{
						migrationPack.AddSettingValue(configSetting, null);
					}
				}
				else
				{
					// Settings in this list that are neither a single file nor a folder get no
					// entry at all, not even a null value.
					MigrationPackConfigFileFolder v3ConfigFileFolderSetting = configSetting as MigrationPackConfigFileFolder;
					if(v3ConfigFileFolderSetting != null)
					{
						string fullFolderPath = GetFullFileOrFolderPath(v3ConfigFileFolderSetting.RootFolder, v3ConfigFileFolderSetting.RelativeFolderPath);
						if(fullFolderPath != null && Directory.Exists(fullFolderPath))
						{
							// The extension filter uses EndsWith, which is case-sensitive here, so
							// a file named "A.XML" does not match ".xml". An existing folder
							// without matching files is stored as null rather than as an empty
							// list.
							List<string> fileNames = Directory.GetFiles(fullFolderPath).Where(fn => fn.EndsWith(v3ConfigFileFolderSetting.FileExtension)).Select(fn => Path.GetFileName(fn)).ToList();
							if(fileNames.Count == 0)
							{
								migrationPack.AddSettingValue(configSetting, null);
							}
							else
							{
								migrationPack.AddSettingValue(configSetting, new MigrationPackConfigFileFolderValues(fileNames));
							}
						}
						else
						{
							migrationPack.AddSettingValue(configSetting, null);
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads config file sections from the JaldeNia v3 config file.
		/// </summary>
		/// <param name="migrationPack">The migration pack to read the data to.</param>
		private void ReadV3ConfigFileSettings(MigrationPack migrationPack)
		{
			// When nothing is asked of the v3 file, or the file is absent, no entries are added,
			// so those settings stay out of the pack instead of being stored as null.
			if(_v3MainConfigFileSettings.Count == 0)
				return;
			if(String.IsNullOrEmpty(_v3ConfigFileLocation))
				return;
			if(!File.Exists(_v3ConfigFileLocation))
				return;

			// Build a pre-organized dictionary for configuration sections and parameters to allow O(1) lookup.
			Dictionary<string, List<MigrationPackV3ConfigFileSetting>> settingsPerSection = new Dictionary<string, List<MigrationPackV3ConfigFileSetting>>(StringComparer.OrdinalIgnoreCase);
			// Record language pair setting instance.
			bool hasLanguagePairCollection = false;
			MigrationPackV3ConfigFileLanguagePairCollection languagePairCollectionSetting = null;
			foreach(IMigrationPackConfigSetting configSetting in _v3MainConfigFileSettings)
			{
				MigrationPackV3ConfigFileSetting migratedSetting = configSetting as MigrationPackV3ConfigFileSetting;
				if(migratedSetting != null)
				{
					List<MigrationPackV3ConfigFileSetting> configParametersOfSameSection;
					// Section lookup is case-insensitive because the dictionary is built with
					// StringComparer.OrdinalIgnoreCase.
					if(settingsPerSection.TryGetValue(migratedSetting.SectionName, out configParametersOfSameSection))
					{
						configParametersOfSameSection.Add(migratedSetting);
					}
					else
					{
						configParametersOfSameSection = new List<MigrationPackV3ConfigFileSetting> { migratedSetting };
						settingsPerSection.Add(migratedSetting.SectionName, configParametersOfSameSection);
					}
				}
				else
				{
					MigrationPackV3ConfigFileLanguagePairCollection migratedLanguageSetting = configSetting as MigrationPackV3ConfigFileLanguagePairCollection;
					if(migratedLanguageSetting != null)
					{
						hasLanguagePairCollection = true;
						// If several language pair collection settings exist, only the last one
						// seen receives a value.
						languagePairCollectionSetting = migratedLanguageSetting;
					}
				}
			}

			JaldeNiaV3ConfigFileReader reader = new JaldeNiaV3ConfigFileReader();
			JaldeNiaV3ConfigFile jaldeNiaV3ConfigFile = reader.Read(_v3ConfigFileLocation);

			foreach(JaldeNiaV3ConfigFile.Setting configParam in jaldeNiaV3ConfigFile.Settings)
			{
				// Find the migrated setting that refers to the read section.
				// Additionally, the number of setting per section could be avoided with a nested dictionary, but since the number of
				// settings per section is usually below 5, there does not seem to be a reason to optimize this.
				List<MigrationPackV3ConfigFileSetting> settingsOfCurrentSection;
				if(settingsPerSection.TryGetValue(configParam.SectionName, out settingsOfCurrentSection))
				{
					// Parameters in the file that are not requested are ignored. A requested
					// parameter that is missing from the file gets no entry. If the file repeats a
					// parameter, AddSettingValue is called once for each occurrence.
					MigrationPackV3ConfigFileSetting migratedSetting = settingsOfCurrentSection.FirstOrDefault(p => p.Name.Equals(configParam.Name, StringComparison.OrdinalIgnoreCase));
					if(migratedSetting != null)
					{
						migrationPack.AddSettingValue(migratedSetting, new MigrationPackV3ConfigFileSettingValue(configParam.Value));
					}
				}
			}

			// Language pair setting should be applied separately as it is not included in the previous list.
			if(hasLanguagePairCollection)
			{
				IReadOnlyList<JaldeNiaV3ConfigFile.LanguagePairSection> languagePairSections = jaldeNiaV3ConfigFile.LanguagePairSections;
				// An empty list of language pair sections is recorded as null, so consumers can
				// treat "no value" the same way for every setting kind.
				if(languagePairSections.Count == 0)
				{
					migrationPack.AddSettingValue(languagePairCollectionSetting, null);
				}
				else
				{
					// Create list of configuration items from section names.
					List<MigrationPackV3ConfigFileLanguagePairCollectionValue> configItems = languagePairSections.Select(s => new MigrationPackV3ConfigFileLanguagePairCollectionValue(s.Name)).ToList();
					migrationPack.AddSettingValue(languagePairCollectionSetting, new MigrationPackV3ConfigFileLanguagePairCollectionValues(configItems));
				}
			}
		}

		/// <summary>
		/// Reads config file sections from the JaldeNia+ config file.
		/// </summary>
		/// <param name="migrationPack">The migration pack to read the data to.</param>
		private void ReadV4ConfigFileSettings(MigrationPack migrationPack)
		{
			if(_v4MainConfigFileSettings.Count == 0)
				return;
			if(String.IsNullOrEmpty(_v4ConfigFileLocation))
				return;
			if(!File.Exists(_v4ConfigFileLocation))
				return;

			JaldeNiaV4ConfigFileReader reader = new JaldeNiaV4ConfigFileReader();
			JaldeNiaV4ConfigFile jaldeNiaV4ConfigFile = reader.Read(_v4ConfigFileLocation);

			foreach(IMigrationPackConfigSetting configSetting in _v4MainConfigFileSettings)
			{
				MigrationPackV4ConfigFileSetting migratedSetting = configSetting as MigrationPackV4ConfigFileSetting;
				if(migratedSetting != null)
				{
					// A null result means the setting is absent from the file, and then no entry
					// is added for it.
					string value = jaldeNiaV4ConfigFile.GetSettingValue(migratedSetting.Name);
					if(value != null)
					{
						migrationPack.AddSettingValue(migratedSetting, new MigrationPackV4ConfigFileSettingValue(value));
					}
				}
			}
		}

		/// <summary>
		/// Sets <see cref="MigrationPack.Tools"/> list of tools for items of the migration pack.
		/// </summary>
		/// <param name="migrationPack">The migration pack to handle.</param>
		private void SetToolList(MigrationPack migrationPack)
		{
			// A HashSet removes duplicates when several settings map to the same tool.
			HashSet<MigratedTool> foundTools = new HashSet<MigratedTool>();
			foreach(KeyValuePair<IMigrationPackConfigSetting, object> item in migrationPack.Settings)
			{
				if(item.Value != null)
				{
					// Check the special case where the Registry value is missing.
					if(item.Key is MigrationPackRegistryNormalSetting)
					{
						MigrationPackRegistryNormalSettingValue migrationRegistryNormalSettingValue = item.Value as MigrationPackRegistryNormalSettingValue;
						if(migrationRegistryNormalSettingValue == null || migrationRegistryNormalSettingValue.Value == null)
							continue;
					}

					// Tools are resolved per setting through the library, so a setting that no
					// tool claims returns null and adds nothing.
					HashSet<MigratedTool> toolsUsingThisRegistrySetting = MigratedToolLibrary.Instance.GetSettingToolList(item.Key);
					if(toolsUsingThisRegistrySetting != null)
					{
						foreach(MigratedTool tool in toolsUsingThisRegistrySetting)
						{
							foundTools.Add(tool);
						}
					}
				}
			}
			migrationPack.Tools = foundTools;
		}

		/// <summary>
		/// Reads migration pack Registry settings.
		/// </summary>
		/// <param name="migrationPack">The migration pack to read the data to.</param>
		private void ReadRegistrySettings(MigrationPack migrationPack)
		{
			foreach(KeyValuePair<RegistryHive, List<IMigrationPackConfigSetting>> kv in _registrySettingsGroupedByHive)
			{
				RegistryHive registryHive = kv.Key;
				List<IMigrationPackConfigSetting> configParameters = kv.Value;

				ReadRegistrySettingsFromHive(migrationPack, registryHive, configParameters);
			}
		}

		/// <summary>
		/// Reads a Registry value from a Registry key under the given Registry hive.
		/// </summary>
		/// <param name="hiveRegKey">A handle to a Registry hive to read settings from.</param>
		/// <param name="regKeyPath">Registry key path to find.</param>
		/// <param name="regValueName">Name of the Registry value to read.</param>
		/// <returns>The found value or <c>null</c>.</returns>
		private object ReadBasicRegistrySettingValueFromHiveRegKey(RegistryKey hiveRegKey, string regKeyPath, string regValueName)
		{
			// Any failure while opening or reading the key, such as missing access rights, is
			// swallowed and treated as "not found" by returning null.
			RegistryKey settingComponentType = null;
			try
			{
				settingComponentType = hiveRegKey.OpenSubKey(regKeyPath, false);
				// If Registry key is found, read data from it.
				if(settingComponentType != null)
				{
					// GetValue returns null when the value name does not exist, so both a missing
					// key and a missing value end up as null for the caller.
					return settingComponentType.GetValue(regValueName, null);
				}
			}
			catch(Exception)
			{
			}
			finally
			{
				// The subkey is disposed in finally, which closes the handle even on the early
				// return inside the try block.
				if(settingComponentType != null)
				{
					settingComponentType.Dispose();
				}
			}
			return null;
		}

		/// <summary>
		/// Reads migration pack Registry setting from a Registry key corresponding to the setting's Registry hive.
		/// </summary>
		/// <param name="hiveRegKey">A handle to a Registry hive to read settings from.</param>
		/// <param name="regKeyPath">Registry key path to find.</param>
		/// <param name="regValueNameChecker">Checker to select the preferred Registry values.</param>
		/// <returns>The found name-value pairs or <c>null</c>.</returns>
		private List<Tuple<string, object>> ReadAllBasicRegistrySettingValuesFromHiveRegKey(RegistryKey hiveRegKey, string regKeyPath, Regex regValueNameChecker)
		{
			RegistryKey settingComponentType = null;
			try
			{
				settingComponentType = hiveRegKey.OpenSubKey(regKeyPath, false);
				// If Registry key is found, read data from it.
				if(settingComponentType != null)
				{
					// A key with no values returns null instead of an empty list; callers check
					// for both.
					string[] allValueNames = settingComponentType.GetValueNames();
					if(allValueNames.Length == 0)
					{
						return null;
					}

					// To avoid O(n^2) element lookup, read an entry and check if it should be added.
					List<Tuple<string, object>> foundEnties = new List<Tuple<string, object>>();
					foreach(string valueName in allValueNames)
					{
						// The regex is used both here, to filter names, and later by the caller,
						// to pull out the capture group, so both uses must agree on the pattern.
						if(regValueNameChecker.IsMatch(valueName))
						{
							object entryValue = settingComponentType.GetValue(valueName, null);
							foundEnties.Add(new Tuple<string, object>(valueName, entryValue));
						}
					}
					return foundEnties;
				}
			}
			catch(Exception)
			{
			}
			finally
			{
				if(settingComponentType != null)
				{
					settingComponentType.Dispose();
				}
			}
			return null;
		}

		/// <summary>
		/// Reads migration pack Registry setting from a Registry key corresponding to the setting's Registry hive.
		/// </summary>
		/// <param name="migrationPack">The migration pack to read the data to.</param>
		/// <param name="hiveRegKey">A handle to a Registry hive to read settings from.</param>
		/// <param name="configSetting">The setting to read.</param>
		/// <remarks>Stores the setting to the <paramref name="migrationPack"/> object.</remarks>
		private void ReadRegistrySettingFromHiveRegKey(MigrationPack migrationPack, RegistryKey hiveRegKey, IMigrationPackConfigSetting configSetting)
		{
			MigrationPackRegistryNormalSetting registryNormalSetting = configSetting as MigrationPackRegistryNormalSetting;
			if(registryNormalSetting != null)
			{
				string fullRegistryPath = MigrationHelpers.GetFullRegistryPath(registryNormalSetting.RootRegistryPath, registryNormalSetting.RelativeRegistryPath);
				object foundValue = ReadBasicRegistrySettingValueFromHiveRegKey(hiveRegKey, fullRegistryPath, registryNormalSetting.Name);

				if(foundValue == null)
				{
					// Setting value was not found.
					migrationPack.AddSettingValue(configSetting, null);
				}
				else
				{
					// Setting value found.
					MigrationPackRegistryNormalSettingValue settingValue = new MigrationPackRegistryNormalSettingValue(foundValue);
					migrationPack.AddSettingValue(configSetting, settingValue);
				}
				return;
			}

			MigrationPackRegistryFileNameSetting registryFileNameSetting = configSetting as MigrationPackRegistryFileNameSetting;
			if(registryFileNameSetting != null)
			{
				string fullRegistryPath = MigrationHelpers.GetFullRegistryPath(registryFileNameSetting.RootRegistryPath, registryFileNameSetting.RelativeRegistryPath);
				Regex regValueNameChecker = MigrationHelpers.GetRegexForRegistryFileNameSetting(registryFileNameSetting);
				List<Tuple<string, object>> foundValues = ReadAllBasicRegistrySettingValuesFromHiveRegKey(hiveRegKey, fullRegistryPath, regValueNameChecker);

				if(foundValues == null || foundValues.Count == 0)
				{
					// Setting value was not found.
					migrationPack.AddSettingValue(configSetting, null);
				}
				else
				{
					// Setting value found.
					List<MigrationPackRegistryFileNameSettingValue> setting = new List<MigrationPackRegistryFileNameSettingValue>();
					foreach(Tuple<string, object> foundValue in foundValues)
					{
						Match m = regValueNameChecker.Match(foundValue.Item1);
						if(m.Success)
						{
							// Group 1 of the name pattern is taken as the file name. A pattern
							// without a capture group would give an empty string here.
							string fileName = m.Groups[1].Value;
							setting.Add(new MigrationPackRegistryFileNameSettingValue(fileName, foundValue.Item2));
						}
					}
					migrationPack.AddSettingValue(configSetting, new MigrationPackRegistryFileNameSettingValues(setting));
				}
				return;
			}

			MigrationPackRegistrySequenceSetting registrySequenceSetting = configSetting as MigrationPackRegistrySequenceSetting;
			if(registrySequenceSetting != null)
			{
				string fullRegistryPath = MigrationHelpers.GetFullRegistryPath(registrySequenceSetting.RootRegistryPath, registrySequenceSetting.RelativeRegistryPath);
				Regex regValueNameChecker = MigrationHelpers.GetRegexForRegistrySequenceSetting(registrySequenceSetting);
				List<Tuple<string, object>> foundValues = ReadAllBasicRegistrySettingValuesFromHiveRegKey(hiveRegKey, fullRegistryPath, regValueNameChecker);

				if(foundValues == null || foundValues.Count == 0)
				{
					// Setting value was not found.
					migrationPack.AddSettingValue(configSetting, null);
				}
				else
				{
					// Setting value found.
					List<Tuple<object, int>> settingValueTemp = new List<Tuple<object, int>>();
					foreach(Tuple<string, object> foundValue in foundValues)
					{
						Match m = regValueNameChecker.Match(foundValue.Item1);
						if(m.Success)
						{
							int index;
							// Names whose group 1 does not parse as an int are dropped. Values are
							// ordered by the parsed index, so "Item10" follows "Item2", rather
							// than by string order. Gaps in the numbering are closed up: indices
							// 1, 3 and 7 become positions 0, 1 and 2.
							if(Int32.TryParse(m.Groups[1].Value, out index))
							{
								settingValueTemp.Add(new Tuple<object, int>(foundValue.Item2, index));
							}
						}
					}

					if(settingValueTemp.Count > 0)
					{
						settingValueTemp.Sort((i1, i2) => i1.Item2.CompareTo(i2.Item2));
					}
					List<object> settingValue = settingValueTemp.Select(t => t.Item1).ToList();

					// If every matched name failed to parse, an empty sequence is stored here
					// rather than null.
					migrationPack.AddSettingValue(configSetting, new MigrationPackRegistrySequenceSettingValues(settingValue));
				}
			}
		}

		/// <summary>
		/// Reads migration pack Registry settings from a single Registry hive.
		/// </summary>
		/// <param name="migrationPack">The migration pack to read the data to.</param>
		/// <param name="registryHive">Registry hive to read settings from.</param>
		/// <param name="configParameters">Migration pack Registry setting to read.</param>
		private void ReadRegistrySettingsFromHive(MigrationPack migrationPack, RegistryHive registryHive, List<IMigrationPackConfigSetting> configParameters)
		{
			// Open handle to the Registry hive.
			using(RegistryKey hiveRegKey = RegistryKey.OpenBaseKey(registryHive, RegistryView.Registry64))
			{
				foreach(IMigrationPackConfigSetting configSetting in configParameters)
				{
					ReadRegistrySettingFromHiveRegKey(migrationPack, hiveRegKey, configSetting);
				}
			}
		}

		/// <summary>
		/// Creates lists of settings to detect in the system, based on the settings given.
		/// </summary>
		/// <param name="migratedToolInfos">Information about all handled tools.</param>
		/// <exception cref="ArgumentNullException"><paramref name="migratedToolInfos"/> is <c>null</c>.</exception>
		private void CreateSettingGroups(IReadOnlyCollection<MigratedToolInfo> migratedToolInfos)
		{
			if(migratedToolInfos == null)
				throw new ArgumentNullException(nameof(migratedToolInfos));

			// Reset the variables to enable rerunning this method if required.
			_registrySettingsGroupedByHive = new Dictionary<RegistryHive, List<IMigrationPackConfigSetting>>();
			_v3MainConfigFileSettings = new List<IMigrationPackConfigSetting>();
			_v4MainConfigFileSettings = new List<IMigrationPackConfigSetting>();
			_otherSettings = new List<IMigrationPackConfigSetting>();

			// A setting shared by several tools is routed only once, so it is read once and added
			// to the pack only once.
			HashSet<IMigrationPackConfigSetting> foundSettings = new HashSet<IMigrationPackConfigSetting>();
			foreach(MigratedToolInfo migratedTool in migratedToolInfos)
			{
				foreach(IMigrationPackConfigSetting setting in migratedTool.Settings)
				{
					if(!foundSettings.Contains(setting))
					{
						foundSettings.Add(setting);
						MigrationPackRegistryNormalSetting registryParam = setting as MigrationPackRegistryNormalSetting;
						if(registryParam != null)
						{
							// Add settings to the group of the same Registry hive.
							AddRegistrySettingToHiveGroup(registryParam.RootHive, setting);
						}
						else
						{
							MigrationPackRegistryFileNameSetting registryFileNameParam = setting as MigrationPackRegistryFileNameSetting;
							if(registryFileNameParam != null)
							{
								// Add settings to the group of the same Registry hive.
								AddRegistrySettingToHiveGroup(registryFileNameParam.RootHive, setting);
							}
							else
							{
								MigrationPackRegistrySequenceSetting registrySequenceParam = setting as MigrationPackRegistrySequenceSetting;
								if(registrySequenceParam != null)
								{
									// Add settings to the group of the same Registry hive.
									AddRegistrySettingToHiveGroup(registrySequenceParam.RootHive, setting);
								}
								else if(setting is MigrationPackV3ConfigFileSetting ||
									setting is MigrationPackV3ConfigFileLanguagePairCollection)
								{
									// Add to JaldeNia main configuration file settings group.
									_v3MainConfigFileSettings.Add(setting);
								}
								else if(setting is MigrationPackV4ConfigFileSetting)
								{
									// Add to JaldeNia+ main configuration file settings group.
									_v4MainConfigFileSettings.Add(setting);
								}
								else
								{
									// Add to other settings list.
									_otherSettings.Add(setting);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds a setting to a corresponding hive group.
		/// </summary>
		/// <param name="hive">The asked Registry hive of the setting.</param>
		/// <param name="setting">The setting to add.</param>
		private void AddRegistrySettingToHiveGroup(RegistryHive hive, IMigrationPackConfigSetting setting)
		{
			List<IMigrationPackConfigSetting> registrySettingsOfHive;
			if(!_registrySettingsGroupedByHive.TryGetValue(hive, out registrySettingsOfHive))
			{
				registrySettingsOfHive = new List<IMigrationPackConfigSetting> { setting };
				_registrySettingsGroupedByHive.Add(hive, registrySettingsOfHive);
			}
			else
			{
				registrySettingsOfHive.Add(setting);
			}
		}

		/// <summary>
		/// Gets the absolute path to a configuration file or folder.
		/// </summary>
		private string GetFullFileOrFolderPath(MigrationPackFileRootFolder rootFolder, string relativePath)
		{
			if(rootFolder == MigrationPackFileRootFolder.JaldeNiaFolder)
			{
				// The folder must be found first, otherwise the file cannot be found.
				if(String.IsNullOrEmpty(_v3FolderLocation))
					return null;
				// A null return stands for an unknown root or an unknown root folder location, and
				// callers record the setting as null.
				return Path.Combine(_v3FolderLocation, relativePath);
			}
			else if(rootFolder == MigrationPackFileRootFolder.JaldeNiaPlusRoamingFolder)
			{
				if(String.IsNullOrEmpty(_v4FolderLocation))
					return null;
				return Path.Combine(_v4FolderLocation, relativePath);
			}
			return null;
		}
	}
}
