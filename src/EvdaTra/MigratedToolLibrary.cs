/*
 * Builds a fixed catalogue of migratable configuration settings grouped by tool, and answers
 * lookups about which tools and which product each setting belongs to. Settings are registry
 * values, v3 or v4 config file entries, whole config files and config file folders. The library is
 * built once, on the first read of Instance. The private constructor first creates three setting
 * objects that every v4 tool shares. InitializeLibrary then appends one MigratedToolInfo per tool
 * to _toolInfos in a set order, and InitializeLookupMaps walks that list to build a map keyed by
 * setting object and a map keyed by setting ID. The public lookup methods only read those two
 * maps, and a setting listed under several tools gets one shared entry whose tool set grows with
 * each listing and whose product comes from the first tool met.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace EvdaTra
{
    /// <summary>
    /// This class acts as a library of information about the configuration settings
    /// for the tools that can be migrated and which tools they belong to. 
    /// Implements the singleton pattern. 
    /// </summary>
    public class MigratedToolLibrary
    {

        #region Static 
        /// <summary>
        /// Holds the one library handed out by Instance. It stays null until the first read, and it
        /// also stays null after a constructor that threw, because the assignment in Instance only
        /// runs once construction completes.
        /// </summary>
        private static MigratedToolLibrary _instance;
        #endregion



        #region Constructors
        /// <summary>
        /// Private, so Instance is the only way to get a library. The three steps run in an order
        /// that later steps depend on: first the shared v4 setting objects, then the tool list that
        /// uses them, then the maps built from that list.
        /// </summary>
        private MigratedToolLibrary()
        {
            // Created before InitializeLibrary because each v4 tool method puts this field into
            // its settings list. If the field were assigned later, those lists would hold null,
            // and TryGetValue in InitializeLookupMaps throws ArgumentNullException on a null key.
            // One object serves all ten v4 tools, so the maps keep a single entry for it.
            _v4ConfigFileToolPanelFocusShortcut = new MigrationPackV4ConfigFileSetting("15c0e9dd-e069-40ae-88de-5919aa7c5e9c", "shortcut-focus-tool-panel");
            // Width of the configuration window, kept as a DWord under the v4 General subkey of
            // the v4 registry root in the current-user hive. Other v4 values, such as those built
            // in InitializeV4Common, reuse the same General path constant.
            _v4RegConfigWindowWidth = new MigrationPackRegistryNormalSetting("62aea47a-50a3-4ef4-8737-aa4944e1a83d", "ConfigDialogWidth", RegistryValueKind.DWord, REG_REL_PATH_V4_GENERAL, MigrationPackRegistryRootPath.JaldeNiaPlusRegPath, RegistryHive.CurrentUser);
            // Height counterpart of the width setting, with the same path, hive and value kind. It
            // has its own ID, so the ID map keeps the two apart.
            _v4RegConfigWindowHeight = new MigrationPackRegistryNormalSetting("3bc4a183-ea6d-4e37-89ef-9851fafe6bfe", "ConfigDialogHeight", RegistryValueKind.DWord, REG_REL_PATH_V4_GENERAL, MigrationPackRegistryRootPath.JaldeNiaPlusRegPath, RegistryHive.CurrentUser);

            // Fills _toolInfos. It must finish before the maps are built, because
            // InitializeLookupMaps reads that list and nothing rebuilds the maps afterwards.
            InitializeLibrary();
            // Runs last, so every tool is already in _toolInfos when the maps are walked. A tool
            // appended to the list after this call would be missing from every lookup method.
            InitializeLookupMaps();
        }
        #endregion


        #region Singleton Implementation
        /// <summary>
        /// Creates the library on the first read and returns that same object on every later read.
        /// No member offers a way to rebuild or reset it, so the tool list and maps stay as built
        /// for the life of the static field.
        /// </summary>
        public static MigratedToolLibrary Instance
        {
            get
            {
                // The only guard around construction. If the constructor throws, for example on a
                // duplicate setting ID, _instance keeps its null value and the next read of
                // Instance runs the whole build again.
                if (_instance == null)
                {
                    _instance = new MigratedToolLibrary();
                }
                // Every caller gets the same object, so all of them share the one tool list and
                // the two lookup maps.
                return _instance;
            }
        }
        #endregion 


        #region Properties 
        /// <summary>
        /// Lists the tools in the order InitializeLibrary added them: 23 v3 entries followed by 10
        /// v4 entries, 33 in all.
        /// </summary>
        public ReadOnlyCollection<MigratedToolInfo> ToolSettings
        {
            get
            {
                // AsReadOnly wraps the live list without copying it. Callers cannot add or remove
                // tools through the wrapper, but the MigratedToolInfo objects it exposes are the
                // library's own instances.
                return _toolInfos.AsReadOnly();
            }
        } 
        #endregion


        #region Local data
        /// <summary>
        /// Filled by InitializeLibrary with one MigratedToolInfo per tool. The order of the
        /// Initialize calls sets the order of this list, and that order decides which tool's
        /// product a shared setting receives in InitializeLookupMaps.
        /// </summary>
        private List<MigratedToolInfo> _toolInfos;

        /// <summary>
        /// Contains a settings object => settings information map with all settings from 
        /// all tools. 
        /// </summary>
        private Dictionary<IMigrationPackConfigSetting, MigrationSettingInfo> _settingObjToSettingInfoMap;

        /// <summary>
        /// Contains a setting ID => setting information map with all settings from 
        /// all tools. 
        /// </summary>
        private Dictionary<string, MigrationSettingInfo> _settingIdToSettingInfoMap;

        // Windows Registry v3 & v4 generic
        /* For v3 they are the same in all locations. They are also the same for v4. */
        private const string REG_REL_PATH_V3_WORD_CORRECTOMATIC = "Correctomatic";
        /// <summary>
        /// Subkey name, relative to the v3 registry root, for the seven AutoCAD translation values.
        /// </summary>
        private const string REG_REL_PATH_V3_AUTOCAD = "AutoCAD";
        /// <summary>
        /// Subkey for the four Visio translation values. TableOutputFormat, TableCatTool and
        /// TableAutosave also appear under the AutoCAD subkey, but the different subkey and the
        /// different IDs keep them as separate settings.
        /// </summary>
        private const string REG_REL_PATH_V3_VISIO = "Visio";
        /// <summary>
        /// Subkey holding the eight Utilities hotkey, symbol and paste values.
        /// </summary>
        private const string REG_REL_PATH_V3_UTILITIES = "Utilities";
        /// <summary>
        /// Used with the v3 root by the non-breaking space checker and by the v3 hide/unhide tool.
        /// The text matches the v4 General constant, and only the root path passed alongside it
        /// tells a v3 value from a v4 one.
        /// </summary>
        private const string REG_REL_PATH_V3_GENERAL = "General";

        // Windows Registry v3 (Each tool has a sub-key in the registry)
        private const string REG_REL_PATH_V3_PP_CHANGELANG = @"Change Language - PowerPoint";
        /// <summary>
        /// Subkey for the PowerPoint unbreaker's six values. The Word unbreaker uses its own
        /// subkey, with the same six value names plus RemoveBreakAfterListItem.
        /// </summary>
        private const string REG_REL_PATH_V3_PP_UNBREAKER = @"Unbreaker - PowerPoint";
        /// <summary>
        /// Subkey for the PowerPoint tag cleaner, whose only setting is a Profile sequence.
        /// </summary>
        private const string REG_REL_PATH_V3_PP_TAGCLEANER = @"Tag Cleaner - PowerPoint";
        /// <summary>
        /// Subkey for the Excel glossary search settings. Only this text is used to reach the
        /// registry, not the constant's name.
        /// </summary>
        private const string REG_REL_PATH_V3_XLS_GLOSSARYMGR = @"Glossary Manager";
        private const string REG_REL_PATH_V3_WORD_EXCESSIVESPACES = @"Excessive Spaces";
        private const string REG_REL_PATH_V3_WORD_SEGMENTHIGHLIGHT = @"Segment Highlight";
        private const string REG_REL_PATH_V3_WORD_DOCUMENTCLEANER = @"Document Cleaner";
        /// <summary>
        /// Subkey for the v3 dual language assistant, whose only setting is a Profile sequence.
        /// </summary>
        private const string REG_REL_PATH_V3_WORD_DUALLANGASSISTANT = @"Bilingual Assistant";
        private const string REG_REL_PATH_V3_WORD_QUICKWORKSPACES = @"Quick Workspace";
        private const string REG_REL_PATH_V3_WORD_INSERTSYMBOL = @"Insert Symbol";
        /// <summary>
        /// Subkey for the Word unbreaker's seven values, kept apart from the PowerPoint unbreaker
        /// subkey above even where value names repeat.
        /// </summary>
        private const string REG_REL_PATH_V3_WORD_UNBREAKER = @"Unbreaker";
        /// <summary>
        /// Subkey for the twelve spellchecking assistant values. LastLang1 to LastLang6 here are
        /// separate settings from the same-named PowerPoint change-language values.
        /// </summary>
        private const string REG_REL_PATH_V3_WORD_SPELLCHECKASSISTANT = @"Spellchecking Assistant";
        /// <summary>
        /// Subkey for the two registry values of the v3 multiple replace tool.
        /// </summary>
        private const string REG_REL_PATH_V3_WORD_MULTIPLEREPLACE = @"Multiple Replace";

        // config file sections (v3 generic)
        private const string V3_CONFIGFILE_MAIN_SECTION = "Main";

        // Windows Registry v4 (Each tool has a sub-key in the registry)
        private const string REG_REL_PATH_V4_GENERAL = "General";
        /// <summary>
        /// v4 subkeys are two-level paths below the v4 root, with the parent and child key
        /// separated by a backslash. The verbatim strings keep that backslash literal.
        /// </summary>
        private const string REG_REL_PATH_V4_DOCPROCESSINGTOOL = @"Word\DocumentProcessingTool";
        private const string REG_REL_PATH_V4_WORD_REVASSISTANT = @"Word\RevAssistant";
        private const string REG_REL_PATH_V4_WORD_DTPTOOLS = @"Word\DtpTools";
        /// <summary>
        /// Used by the v4 multiple find/replace tool's own warning value and by the
        /// DisableSmartQuotes and MinimizeReplacedText settings built in InitializeV4Common.
        /// </summary>
        private const string REG_REL_PATH_V4_WORD_MFR = @"Word\MultipleFindReplace";
        /// <summary>
        /// Subkey for the v4 hide/unhide tool's own WarningEditingMultipleSelectedSearchItems
        /// value. The highlighter and multiple find/replace tools each keep a value of that name
        /// under their own subkeys, so the three are separate settings with separate IDs.
        /// </summary>
        private const string REG_REL_PATH_V4_WORD_HIDEUNHIDE = @"Word\HideUnhide";
        /// <summary>
        /// Subkey for the highlighting tool's own warning value, which is separate from the
        /// same-named values under the hide/unhide and multiple find/replace subkeys.
        /// </summary>
        private const string REG_REL_PATH_V4_WORD_HIGHLIGHTER = @"Word\HighlighterWord";
        private const string REG_REL_PATH_V4_WORD_SYMBOLIZER = @"Word\Symbolizer";
        /// <summary>
        /// Uses a regular string with an escaped backslash. It gives the same kind of two-level
        /// path as the verbatim strings above.
        /// </summary>
        private const string REG_REL_PATH_V4_WORD_AUTHORANONYMIZER = "Word\\AuthorAnonymizer";
        #endregion 


        #region v4 configurations that belong to all tools (this avoids having to create over and over)
        // v4 tool panel
        IMigrationPackConfigSetting _v4ConfigFileToolPanelFocusShortcut;
        // size of configuration editor window when tool editor window is visible
        IMigrationPackConfigSetting _v4RegConfigWindowWidth;
        /// <summary>
        /// Together with the two fields above, this is one of the settings that every v4 tool
        /// lists. All three are assigned in the constructor before InitializeLibrary and never
        /// reassigned, so each of the ten v4 tool lists holds the same three objects.
        /// </summary>
        IMigrationPackConfigSetting _v4RegConfigWindowHeight; 
        #endregion


        #region Private Methods

        #region Lookup maps
        /// <summary>
        /// This method will initialize the lookup maps for the different settings. 
        /// This has to be done lazy because the settings have to be initialized first.
        /// The method is specifically called at the end of the constructor so the structure is 
        /// initialized completely - we should never use the lookup maps otherwise. 
        /// </summary>
        private void InitializeLookupMaps()
        {
            // Keyed by the setting object, compared through the setting type's own equality. Where
            // that equality is reference identity, only the very same object listed under two
            // tools counts as shared, and two objects with equal fields stay separate entries.
            _settingObjToSettingInfoMap = new Dictionary<IMigrationPackConfigSetting, MigrationSettingInfo>();
            // Ordinal comparison makes ID lookups case-sensitive and culture-independent. The IDs
            // in this library are lowercase, so a caller passing the same GUID text in uppercase
            // gets no match.
            _settingIdToSettingInfoMap = new Dictionary<string, MigrationSettingInfo>(StringComparer.Ordinal);
            // Tools are walked in list order, so the first tool that lists a shared setting
            // decides its product. For example, the v3 language pair collection is first met under
            // JaldeNiaWordLanguageCheck.
            foreach(MigratedToolInfo toolInfo in _toolInfos)
            {
                // Visits each tool's settings in list order. Order only matters for a shared
                // setting, where the first tool to reach it fixes its product.
                foreach(IMigrationPackConfigSetting setting in toolInfo.Settings)
                {
                    MigrationSettingInfo info;
                    // A hit means this exact setting was already mapped by an earlier tool. For
                    // example, the shared tool panel shortcut is new under
                    // JaldeNiaPlusSymbolizer and a hit for each of the nine later v4 tools,
                    // ending with ten tools in its set.
                    if (_settingObjToSettingInfoMap.TryGetValue(setting, out info))
                    {
                        // Only the tool set grows here, and the product stays the one taken from
                        // the first tool. If one tool listed the same object twice, HashSet.Add
                        // would ignore the repeat and the set would stay unchanged.
                        info.Tools.Add(toolInfo.Tool);
                    }
                    else {
                        // GetToolProduct runs once per distinct setting, for the first tool that
                        // lists it. A setting shared across tools of different products would
                        // therefore still report only that first tool's product.
                        MigratedProduct product = MigrationHelpers.GetToolProduct(toolInfo.Tool);
                        // Seeded with the first tool, so no stored set is ever empty. Later tools
                        // join it in the hit branch above.
                        HashSet<MigratedTool> tools = new HashSet<MigratedTool>() { toolInfo.Tool };
                        info = new MigrationSettingInfo(setting, product, tools);
                        // Cannot throw on a duplicate key, because this branch is reached only
                        // when TryGetValue missed.
                        _settingObjToSettingInfoMap.Add(setting, info);
                        // Both maps store the same info object, so a tool added later through the
                        // object map is also seen through the ID map. Add throws ArgumentException
                        // if a different setting object has an ID that is already stored. That
                        // exception leaves the constructor and leaves Instance unset, so every new
                        // setting needs an ID not used anywhere else in the library.
                        _settingIdToSettingInfoMap.Add(setting.Id, info);
                    }
                }
            }
        }

        /// <summary>
        /// Retrieves a migration setting info object from the current library data. 
        /// </summary>
        /// <param name="setting">The setting object we want the migration setting info for.</param>
        /// <returns>Current setting information or null if setting does not exist.</returns>
        public MigrationSettingInfo GetSettingInfo(IMigrationPackConfigSetting setting)
        {
            // A direct lookup in the object map. A null setting makes TryGetValue throw
            // ArgumentNullException instead of returning null.
            MigrationSettingInfo info;
            // A setting object that was never listed under any tool misses here and gives null.
            // When its type compares by reference, this also holds for a copy with the same ID.
            if (_settingObjToSettingInfoMap.TryGetValue(setting, out info))
            {
                // Returns the same info object for every tool that lists the setting. For the
                // shared v4 tool panel shortcut, its tool set holds ten tools.
                return info;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets a migration setting info object for a given setting ID. 
        /// </summary>
        /// <param name="settingId">The ID of a setting.</param>
        /// <returns>Null or the setting info object.</returns>
        public MigrationSettingInfo GetSettingInfo(string settingId)
        {
            // Reads the ordinal ID map that InitializeLookupMaps built alongside the object map. A
            // null ID makes TryGetValue throw ArgumentNullException.
            MigrationSettingInfo info;
            // A shared setting yields the same info object whether it is looked up by ID or by
            // object. For example, the language pair collection's ID returns the entry whose tool
            // set holds all three v3 language tools.
            if (_settingIdToSettingInfoMap.TryGetValue(settingId, out info))
            {
                return info;
            }
            else
            {
                // An ID that is unknown, or that differs from a stored ID only in letter case,
                // ends up here.
                return null;
            }
        }

        /// <summary>
        /// Gets a hash set of all tools a setting can be used for. 
        /// </summary>
        /// <param name="setting">The setting we are interested in.</param>
        /// <returns>The hash set of tools that use this setting.</returns>
        public HashSet<MigratedTool> GetSettingToolList(IMigrationPackConfigSetting setting)
        {
            // Same lookup as GetSettingInfo, but returns only the tool set. A miss gives null,
            // never an empty set, because every stored set was seeded with one tool.
            MigrationSettingInfo info;
            if (_settingObjToSettingInfoMap.TryGetValue(setting, out info))
            {
                // For the v3 language pair collection, this set holds JaldeNiaWordLanguageCheck,
                // JaldeNiaExcelLanguageCheck and JaldeNiaWordAutomaticManualLocalisation.
                return info.Tools;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves the corresponding product to a setting. I.e., is this setting an
        /// AutoCAD setting or a Word setting? Typically just works for the first found
        /// tool in the first tool info object, because settings are not shared across 
        /// multiple products. 
        /// </summary>
        /// <param name="setting">The setting to investigate.</param>
        /// <param name="product">The result: The product or Product.None if setting unknown.</param>
        /// <returns>True if setting is in the library and a product was found. False otherwise.</returns>
        public bool TryGetSettingProduct(IMigrationPackConfigSetting setting, out MigratedProduct product)
        {
            // Assigned before the lookup so that the out parameter holds None on the miss path,
            // which C# requires because every return path must set it.
            product = MigratedProduct.None;
            MigrationSettingInfo info;
            if (_settingObjToSettingInfoMap.TryGetValue(setting, out info))
            {
                // The product stored when the setting was first met. It is not recomputed from the
                // tool set as it stands now.
                product = info.Product;
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion



        #region Library content functions (add tools to the library)

        #region v3 - Tools
        /// <summary>
        /// Adds the v3 multiple replace tool with three settings, none of them shared: two String
        /// values under the Multiple Replace subkey of the v3 registry root in the current-user
        /// hive, and one whole v3 config file named by file name in the JaldeNia folder. Each
        /// becomes its own map entry, with this tool alone in its set.
        /// </summary>
        private void InitializeV3MultipleFindReplace()
        {
            // InitializeLibrary calls this first, so this tool is the first entry of ToolSettings.
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaWordMultipleReplace, new List<IMigrationPackConfigSetting>()
                {
                    new MigrationPackRegistryNormalSetting(
                        "7d6d397e-7984-447c-a9ed-497b02959a21",
                        "HighlightColor",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_MULTIPLEREPLACE,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "6ee93993-eb64-496e-81e6-4e136ba9d946",
                        "ProcessHiddenText",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_MULTIPLEREPLACE,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath, 
                        RegistryHive.CurrentUser),
                    new MigrationPackV3ConfigFile(
                        "b041b248-349c-41dc-8e5f-b2087c9501cd",
                        "JaldeNia_MultiReplace.cfg",
                        MigrationPackFileRootFolder.JaldeNiaFolder)
                }));
        }

        /// <summary>
        /// Adds five settings. The first is a config file folder, given a folder name, the JaldeNia
        /// root folder and an extension string. The other four are String registry values,
        /// DefCategory, DefManualConfirm, DefMatchMode and DefListID, under the Correctomatic
        /// subkey.
        /// </summary>
        private void InitializeV3Correctomatic()
        {
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaWordCorrectomatic, new List<IMigrationPackConfigSetting>()
                {
                    new MigrationPackConfigFileFolder(
                        "98195799-3e0b-4008-b436-be3b37075db6",
                        "Correction Lists",
                        MigrationPackFileRootFolder.JaldeNiaFolder,
                        ".cfg"),
                    new MigrationPackRegistryNormalSetting(
                        "656de53d-ac5b-4ef1-9358-98f2557f3ac7",
                        "DefCategory",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_CORRECTOMATIC,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "0d1c3163-5aba-4aa2-872f-448ec18b1c70",
                        "DefManualConfirm",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_CORRECTOMATIC,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "2427ca43-78dd-45e8-a220-798b7841611a",
                        "DefMatchMode",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_CORRECTOMATIC,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "515e6263-d198-41a7-9fc4-6b81694a368c",
                        "DefListID",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_CORRECTOMATIC,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser)
                }));
        }

        /// <summary>
        /// Adds seven String values under the AutoCAD subkey, starting with the three TableOutput
        /// values. None are shared with the Visio tool, even where the value names match, because
        /// each call builds new objects with new IDs.
        /// </summary>
        private void InitializeV3AutoCadTranslationTool()
        {
            // The last setting is followed by a trailing comma, which collection initializers
            // allow. The list therefore holds exactly the seven objects written here.
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaAutoCadTranslation, new List<IMigrationPackConfigSetting>()
                {
                    new MigrationPackRegistryNormalSetting(
                        "b88eb60e-ddcd-455b-82bb-a097628a9fa6",
                        "TableOutputPath",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_AUTOCAD,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "e0762118-5562-4b94-a409-48b5314dda02",
                        "TableOutputMeta",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_AUTOCAD,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "f7bc101c-85d0-4fcb-9156-b17d9f89a49b",
                        "TableOutputFormat",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_AUTOCAD,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "7f4cb900-4aa0-4eaa-94c7-86e12b74fe47",
                        "TableCatTool",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_AUTOCAD,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "92367ed8-27b0-4146-bd0d-f74defdd446c",
                        "TableAutosave",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_AUTOCAD,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "9ccf6887-37aa-4d97-b0d5-427d006a9e10",
                        "Autoreplace",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_AUTOCAD,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "3af82595-f8bc-4e02-b2bf-04eb47dd5b4c",
                        "ReplacementCharacters",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_AUTOCAD,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                }));
        }

        /// <summary>
        /// Adds four String values under the Visio subkey. InitializeLibrary calls this after the
        /// non-breaking space checker, even though it comes before that method in the source; only
        /// call order affects the list.
        /// </summary>
        private void InitializeV3VisioTranslationTool()
        {
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaVisioTranslation, new List<IMigrationPackConfigSetting>()
                {
                    new MigrationPackRegistryNormalSetting(
                        "17820d67-b4ea-450e-a73a-dd7adde69196",
                        "TableIncludeFileInfo",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_VISIO,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "221135f0-e03e-4717-8769-053bd5c4a2fd",
                        "TableOutputFormat",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_VISIO,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "08dab602-bb32-4663-ae6b-8cb83d87a136",
                        "TableCatTool",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_VISIO,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "b2061374-b37a-41f2-8201-0af2e2d51e9b",
                        "TableAutosave",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_VISIO,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                }));
        }

        /// <summary>
        /// Adds a whole v3 config file plus two registry values. The two values sit directly under
        /// the v3 General key, not a tool subkey, and share that key with the v3 hide/unhide value
        /// HiddenFormatting. They are still separate settings, because each object is listed under
        /// one tool only.
        /// </summary>
        private void InitializeV3NbspChecker()
        {
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaWordNonbreakingSpaceChecker, new List<IMigrationPackConfigSetting>()
                {
                    new MigrationPackV3ConfigFile(
                        "c89c48e9-2205-459b-8fa7-87c2f801cbf2",
                        "JaldeNia_QA_NBSP.cfg",
                        MigrationPackFileRootFolder.JaldeNiaFolder),
                    new MigrationPackRegistryNormalSetting(
                        "5a827c47-67fa-47a2-869e-e7c208511a33",
                        "NbspCheckWinHeight",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_GENERAL,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "fb71f71b-9fcb-4d20-9eb0-1c65d9dbdb00",
                        "NbspCheckDefLang",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_GENERAL,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                }));
        }

        /// <summary>
        /// Adds a single whole v3 config file in the JaldeNia folder. Its map entry has this tool
        /// alone as its set.
        /// </summary>
        private void InitializeV3QuotationMagic()
        {
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaWordQuotationMagic, new List<IMigrationPackConfigSetting>()
                {
                    new MigrationPackV3ConfigFile(
                        "05abcd57-6717-4538-80e8-1e7cd0833592",
                        "JaldeNia_Quotes.cfg",
                        MigrationPackFileRootFolder.JaldeNiaFolder),
                }));
        }

        /// <summary>
        /// Adds six String values, LastLang1 to LastLang6, under the PowerPoint change-language
        /// subkey. The spellchecking assistant has values with the same names under its own subkey
        /// and with its own IDs, so the library holds twelve separate LastLang settings.
        /// </summary>
        private void InitializeV3PowerpointChangeLanguage()
        {
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaPowerPointChangeLanguage, new List<IMigrationPackConfigSetting>()
                {
                    new MigrationPackRegistryNormalSetting(
                        "e524f0f2-d6e4-45bd-bab0-ec0dde3d988a",
                        "LastLang1",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_PP_CHANGELANG,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "36f912da-d645-438e-a581-f68f55c4f90d",
                        "LastLang2",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_PP_CHANGELANG,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "539d2058-420f-41c4-971c-31a85b50f874",
                        "LastLang3",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_PP_CHANGELANG,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "7a0cc0b5-b3d1-4d70-bf9c-dc171f575316",
                        "LastLang4",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_PP_CHANGELANG,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "bc2d5d78-1ccd-400e-8271-e15b8680ce99",
                        "LastLang5",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_PP_CHANGELANG,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "681b271f-f198-465f-abaa-d5d341feee8d",
                        "LastLang6",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_PP_CHANGELANG,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                }));
        }

        /// <summary>
        /// Adds six String values under the PowerPoint unbreaker subkey. The Word unbreaker repeats
        /// these names under its own subkey and adds a seventh.
        /// </summary>
        private void InitializeV3PowerpointUnbreaker()
        {
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaPowerPointUnbreaker, new List<IMigrationPackConfigSetting>()
                {
                    new MigrationPackRegistryNormalSetting(
                        "1462a3d1-405e-42a5-a745-cda7170d17c1",
                        "AllowFuzzyOrderedList",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_PP_UNBREAKER,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "43a79e77-7f83-4e90-8484-c4a3296e4cba",
                        "UncertainBreakBeforeCap",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_PP_UNBREAKER,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "45ea3a0c-2257-4cfc-949f-411506c02efb",
                        "NoRemoveAfterAllCaps",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_PP_UNBREAKER,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "9f42ca5b-30b3-4e0f-8e73-ad66ad5d495c",
                        "NoRemoveFinalChars",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_PP_UNBREAKER,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "b2c20e4d-50b2-4bfa-9afe-b9b8e755dd6e",
                        "NoRemoveInitialChars",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_PP_UNBREAKER,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "3146eeb8-c0f4-4c2b-a0f3-cec06c2cb8c9",
                        "HighUncertainty",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_PP_UNBREAKER,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                }));
        }

        /// <summary>
        /// Adds one sequence setting. It takes the name Profile, then the string "000", then the
        /// value kind, subkey, root and hive. The segment highlight, document cleaner, v3 dual
        /// language assistant and quick workspaces tools build the same shape under their own
        /// subkeys, each with a distinct ID.
        /// </summary>
        private void InitializeV3PowerpointTagCleaner()
        {
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaPowerPointTagCleaner, new List<IMigrationPackConfigSetting>()
                {
                    new MigrationPackRegistrySequenceSetting(
                        "ba3b4962-5828-4daa-bac0-5fbdcb618c0a",
                        "Profile",
                        "000",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_PP_TAGCLEANER,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                }));
        }

        /// <summary>
        /// Adds nine settings. The first, Filter, is a MigrationPackRegistryFileNameSetting built
        /// with the same argument shape as the normal registry settings; the other eight are normal
        /// String values. All nine sit under the Glossary Manager subkey.
        /// </summary>
        private void InitializeV3ExcelGlossarySearch()
        {
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaExcelGlossarySearch, new List<IMigrationPackConfigSetting>()
                {
                    new MigrationPackRegistryFileNameSetting(
                        "92edc7df-a64d-46c4-825c-85a3bba9e906",
                        "Filter",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_XLS_GLOSSARYMGR,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "967e12cf-0ec2-426e-9e56-9c8970e110f7",
                        "NoShowSaveWarning",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_XLS_GLOSSARYMGR,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "d75f8818-d6cb-405f-8ea8-a7169a5abb02",
                        "LoadAllGlossaryData",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_XLS_GLOSSARYMGR,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "fe27b496-8da6-4d66-9f42-f7b282322556",
                        "GlossarySearchDefaultWorkbook",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_XLS_GLOSSARYMGR,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "691955d6-f943-41d8-8eeb-1105ec2f2833",
                        "GlossarySearchIntegration",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_XLS_GLOSSARYMGR,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "38e0705a-d69c-45de-9cc5-adf78d793219",
                        "GlossarySearchHotKey",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_XLS_GLOSSARYMGR,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "3670c978-1c45-4b1a-b7b9-6e228bc0cdb7",
                        "MinFuzzyPercent",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_XLS_GLOSSARYMGR,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "e1872417-6344-41a7-8cc3-441193668309",
                        "NoShowZeroGlossaryWarning",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_XLS_GLOSSARYMGR,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "7bc9f231-85f0-499b-95d0-3314f4bd28ba",
                        "SearchDialogLayout",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_XLS_GLOSSARYMGR,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                }));
        }

        /// <summary>
        /// Adds one String value under the v3 General key. This v3 tool and the v4 hide/unhide tool
        /// added in InitializeV4Common have no setting objects in common.
        /// </summary>
        private void InitializeV3WordHideUnhide()
        {
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaWordHideUnhide, new List<IMigrationPackConfigSetting>()
                {
                    new MigrationPackRegistryNormalSetting(
                        "75628b4e-0792-4a25-afd0-4608f78a95ad",
                        "HiddenFormatting",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_GENERAL,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                }));
        }

        /// <summary>
        /// Adds ten String values under the Excessive Spaces subkey, among them MinSpaces, the
        /// punctuation character lists and the WarnSpaces pair.
        /// </summary>
        private void InitializeV3WordExcessiveSpaces()
        {
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaWordRemoveExcessiveSpaces, new List<IMigrationPackConfigSetting>()
                {
                    new MigrationPackRegistryNormalSetting(
                        "2da7d919-bcbe-479c-a64d-fea6e7257587",
                        "RemoveSpacesAtLineStartEnd",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_EXCESSIVESPACES,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "ae0f0db4-3e15-4ca5-9bd7-496a5499210f",
                        "RemoveBeforePunctuation",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_EXCESSIVESPACES,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "52518c45-22de-4f55-b660-86db00f8f671",
                        "RemoveBeforePunctuationChars",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_EXCESSIVESPACES,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "938d1881-9b2b-4711-88f0-194d17ff999a",
                        "RemoveAfterPunctuation",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_EXCESSIVESPACES,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "9f1fb31d-fce4-44f6-842a-8de83e56f753",
                        "RemoveAfterPunctuationChars",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_EXCESSIVESPACES,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "b8f44787-15e3-45fb-9646-c775fad42423",
                        "MinSpaces",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_EXCESSIVESPACES,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "f7de7395-c2d0-4692-8eca-5f98310b6565",
                        "ReplacementChar",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_EXCESSIVESPACES,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "60549457-3b20-4d25-bab1-049ac3d0240a",
                        "Animation",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_EXCESSIVESPACES,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "70f5a2ac-0d86-4d56-b479-f9a858fd14bc",
                        "WarnSpaces",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_EXCESSIVESPACES,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "5b634b75-23fe-43c2-87e1-b838da6a51ff",
                        "WarnSpacesCount",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_EXCESSIVESPACES,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                }));
        }

        /// <summary>
        /// Adds a normal Default value and a Profile sequence. The quick workspaces tool also has a
        /// Default value, but under a different subkey and with a different ID.
        /// </summary>
        private void InitializeV3WordSegmentHighlight()
        {
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaWordSegmentedTextColoringTool, new List<IMigrationPackConfigSetting>()
                {
                    new MigrationPackRegistryNormalSetting(
                        "1ecb4e17-cc8a-49b7-a450-0b6241fb9d99",
                        "Default",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_SEGMENTHIGHLIGHT,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistrySequenceSetting(
                        "00cc78ef-1922-4230-bc65-e56b7a946dde",
                        "Profile",
                        "000",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_SEGMENTHIGHLIGHT,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                }));
        }

        /// <summary>
        /// Adds two settings under the document cleaner subkey: one normal String value and one
        /// Profile sequence.
        /// </summary>
        private void InitializeV3WordDocumentCleaner()
        {
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaWordDocumentCleaner, new List<IMigrationPackConfigSetting>()
                {
                    new MigrationPackRegistryNormalSetting(
                        "7c5092b0-f725-4af8-b379-cb91866e64f5",
                        "VersionAnnouncement23",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_DOCUMENTCLEANER,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistrySequenceSetting(
                        "03b9c3d4-e91a-4817-9c3a-099a87c22071",
                        "Profile",
                        "000",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_DOCUMENTCLEANER,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                }));
        }

        /// <summary>
        /// Adds one Profile sequence under the v3 dual language assistant subkey. It is unrelated
        /// to the v4 dual language assistant's profile folder.
        /// </summary>
        private void InitializeV3WordDualLangAssistant()
        {
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaWordDualLanguageDocumentAssistant, new List<IMigrationPackConfigSetting>()
                {
                    new MigrationPackRegistrySequenceSetting(
                        "107bb10e-886b-47fa-814b-703102817b95",
                        "Profile",
                        "000",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_DUALLANGASSISTANT,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                }));
        }

        /// <summary>
        /// Adds three settings under the Quick Workspace subkey: Default, AutoLoad and a Profile
        /// sequence.
        /// </summary>
        private void InitializeV3WordQuickWorkspaces()
        {
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaWordQuickWorkspaces, new List<IMigrationPackConfigSetting>()
                {
                    new MigrationPackRegistryNormalSetting(
                        "b616494b-9fb4-42b1-bea3-51eda6817e32",
                        "Default",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_QUICKWORKSPACES,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "b744d846-9797-41ac-998f-755c50fae52f",
                        "AutoLoad",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_QUICKWORKSPACES,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistrySequenceSetting(
                        "11c1a742-2db1-47af-9e46-28bf01be13f8",
                        "Profile",
                        "000",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_QUICKWORKSPACES,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser)
                }));
        }

        /// <summary>
        /// Adds one registry value and three v3 config file settings. The config file settings are
        /// built from an ID, a key name and the Main section constant. Unlike
        /// MigrationPackV3ConfigFile, they are given no file name or root folder here.
        /// </summary>
        private void InitializeV3WordInsertSymbol()
        {
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaWordInsertSymbol, new List<IMigrationPackConfigSetting>()
                {
                    new MigrationPackRegistryNormalSetting(
                        "1d9b113b-3372-4d5a-a9a0-80970e484e87",
                        "DoNotCloseOnInsert",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_INSERTSYMBOL,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackV3ConfigFileSetting(
                        "271e7fd8-795e-4243-98d1-105c418f9782",
                        "Symbols",
                        V3_CONFIGFILE_MAIN_SECTION),
                    new MigrationPackV3ConfigFileSetting(
                        "1dc142ed-b809-4e2c-8035-2d0a24a1839e",
                        "Quotes",
                        V3_CONFIGFILE_MAIN_SECTION),
                    new MigrationPackV3ConfigFileSetting(
                        "d65737e9-c969-48f2-9cfd-174002ee58c1",
                        "ConfusingSymbols",
                        V3_CONFIGFILE_MAIN_SECTION),
                }));
        }

        /// <summary>
        /// Adds seven String values under the Word unbreaker subkey: the six names the PowerPoint
        /// unbreaker uses plus RemoveBreakAfterListItem.
        /// </summary>
        private void InitializeV3WordUnbreaker()
        {
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaWordUnbreaker, new List<IMigrationPackConfigSetting>()
                {
                    new MigrationPackRegistryNormalSetting(
                        "b4e471a3-ccae-4d58-8290-743e56f81be8",
                        "AllowFuzzyOrderedList",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_UNBREAKER,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "24b82d98-2cbb-4443-9b0e-01d8764012fe",
                        "UncertainBreakBeforeCap",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_UNBREAKER,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "7d9410ec-c0ba-4ff0-b278-f95c99ee3afa",
                        "NoRemoveAfterAllCaps",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_UNBREAKER,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "471bafe1-71af-45f1-8788-df3ff4051754",
                        "NoRemoveFinalChars",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_UNBREAKER,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "8db4253b-72d4-4daa-a0e8-df92ca0584e8",
                        "NoRemoveInitialChars",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_UNBREAKER,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "86b26941-02dc-4633-8acc-05532ecbb4fe",
                        "RemoveBreakAfterListItem",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_UNBREAKER,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "84e39e27-1975-4036-8c17-5b54802e687b",
                        "HighUncertainty",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_UNBREAKER,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                }));
        }

        /// <summary>
        /// Adds twelve String values under the spellchecking assistant subkey. This is the largest
        /// v3 tool list, and every entry is unshared.
        /// </summary>
        private void InitializeV3WordSpellcheckingAssistant()
        {
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaWordSpellcheckAssistant, new List<IMigrationPackConfigSetting>()
                {
                    new MigrationPackRegistryNormalSetting(
                        "01a0b169-3242-4248-b03d-7f845920da3b",
                        "LastLang1",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_SPELLCHECKASSISTANT,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "e0233c4f-a9b6-4f9e-a4b0-7b9eaddd36a9",
                        "LastLang2",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_SPELLCHECKASSISTANT,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "04af7192-0f22-45a6-b971-e3e20ec1546f",
                        "LastLang3",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_SPELLCHECKASSISTANT,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "5b728887-d64d-43bb-9b86-6e08dc608bf7",
                        "LastLang4",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_SPELLCHECKASSISTANT,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "2ec9bbf0-54a3-41b4-af2f-06809a497426",
                        "LastLang5",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_SPELLCHECKASSISTANT,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "b98f3952-c36e-4078-8892-5db15513d5bf",
                        "LastLang6",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_SPELLCHECKASSISTANT,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "aa5e9b85-6097-475d-bb97-b453f778d614",
                        "AvailableAction",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_SPELLCHECKASSISTANT,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "57b1b488-fe6b-48e0-8068-ddf0dcd6d9ef",
                        "MaxAvailableAction",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_SPELLCHECKASSISTANT,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "f89a8789-a928-40ee-a070-cd92348ebe20",
                        "ActiveDictionariesOnly",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_SPELLCHECKASSISTANT,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "0d5982da-90f9-4e02-823d-50728677d15f",
                        "HighlightColor",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_SPELLCHECKASSISTANT,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "04325800-fb8a-40f1-aef3-3d0097859b25",
                        "AutoAddToIgnoreList",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_SPELLCHECKASSISTANT,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "c5871fef-e40b-4653-ba58-cabb2d3a5ffc",
                        "AutoHighlightCorrected",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_WORD_SPELLCHECKASSISTANT,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                }));
        }

        /// <summary>
        /// Adds eight values under the Utilities subkey. UtilsInsertSymbolLeaveOnClip is the only
        /// DWord among the v3 registry settings; every other v3 registry value is declared as
        /// String.
        /// </summary>
        private void InitializeV3Utilities()
        {
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaUtilities, new List<IMigrationPackConfigSetting>()
                {
                    new MigrationPackRegistryNormalSetting(
                        "7ea8657d-8dd3-4866-b0d8-e9561425cf4b",
                        "UtilsGeneralHotKey",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_UTILITIES,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "e43c70cb-4dfc-47c2-9391-e2c3798d05c0",
                        "UtilsPasteUnformattedHotKey",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_UTILITIES,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "018da483-1751-4fa9-8b4c-eb1f758dc23d",
                        "UtilsInsertSymbolHotKey",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_UTILITIES,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "dae626b4-4b31-4230-90a7-2c35bea743ca",
                        "UtilsMQTagShiftHotKey",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_UTILITIES,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "f642c905-169f-4437-934b-64a63738e676",
                        "UtilsInsertSymbols",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_UTILITIES,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "0429dc80-8ba1-4d76-8f35-154ca3eba4bc",
                        "UtilsPasteSpeed",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_UTILITIES,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "192ba2c7-898d-4936-9bd1-c72401e72637",
                        "UtilsInsertSymbolLeaveOnClip",
                        RegistryValueKind.DWord,
                        REG_REL_PATH_V3_UTILITIES,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "2889f97e-7d7c-477b-9e40-d8aa527d54e7",
                        "UtilsMQTagShiftInlineQuotes",
                        RegistryValueKind.String,
                        REG_REL_PATH_V3_UTILITIES,
                        MigrationPackRegistryRootPath.JaldeNiaRegPath,
                        RegistryHive.CurrentUser),
                }));
        }

        /// <summary>
        /// Built once so that all three tools list the same object. The lookup maps then hold a
        /// single entry for it with three tools, and its product comes from
        /// JaldeNiaWordLanguageCheck, which is added first.
        /// </summary>
        private void InitializeV3Common()
        {
            // Built from an ID alone and held in a local so that each of the three tool lists
            // below receives this exact object.
            IMigrationPackConfigSetting commonLanguagePairs =
                    new MigrationPackV3ConfigFileLanguagePairCollection(
                        "12c4ecdb-1ea1-4cc4-a8d6-ce9430e512e1");

            // Besides the shared collection, this tool owns WarnCheckTranslation, a v3 config file
            // entry in the Main section, so it lists two settings and adds two map entries.
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaWordLanguageCheck, new List<IMigrationPackConfigSetting>()
                {
                    new MigrationPackV3ConfigFileSetting(
                        "44a61a2d-2a05-40fb-b53a-7fd9069c7283",
                        "WarnCheckTranslation",
                        V3_CONFIGFILE_MAIN_SECTION),
                    commonLanguagePairs,
                }));

            // Lists only the shared collection. It adds no new map entries, only this tool to the
            // existing tool set.
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaExcelLanguageCheck, new List<IMigrationPackConfigSetting>()
                {
                    commonLanguagePairs,
                }));

            // Third listing of the shared collection, after which its tool set holds three tools.
            // Putting this block above the Word language check would change which tool's product
            // the collection gets.
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaWordAutomaticManualLocalisation, new List<IMigrationPackConfigSetting>()
                {
                    commonLanguagePairs,
                }));
        }
        #endregion
        
        

        #region v4 - Tools
        /// <summary>
        /// The first v4 tool added, so the three shared v4 settings are first met here and take
        /// their product from JaldeNiaPlusSymbolizer. It also adds a profiles folder in the roaming
        /// folder, two String values, and two DWord highlight color values under the
        /// Word\Symbolizer subkey, for eight settings in all.
        /// </summary>
        private void InitializeV4Symbolizer()
        {
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaPlusSymbolizer, new List<IMigrationPackConfigSetting>()
                {
                    _v4ConfigFileToolPanelFocusShortcut,
                    _v4RegConfigWindowWidth,
                    _v4RegConfigWindowHeight,
                    new MigrationPackConfigFileFolder(
                        "46107d6a-f43d-434e-a3b9-0a4808100563",
                        "Symbolizer Profiles",
                        MigrationPackFileRootFolder.JaldeNiaPlusRoamingFolder,
                        "xml"),
                    new MigrationPackRegistryNormalSetting(
                        "6bd72a93-c8da-416e-833a-7b5317ecdb87",
                        "DefaultResultAppearance",
                        RegistryValueKind.String,
                        REG_REL_PATH_V4_WORD_SYMBOLIZER,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "2dccf73a-16d9-4c9b-b87f-ed3f21fed109",
                        "DefaultDocumentLanguages",
                        RegistryValueKind.String,
                        REG_REL_PATH_V4_WORD_SYMBOLIZER,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "051aeebe-c152-41be-b88b-c812a4a59a2e",
                        "LastConfidentHighlightColor",
                        RegistryValueKind.DWord,
                        REG_REL_PATH_V4_WORD_SYMBOLIZER,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "e8cc478a-4870-4977-b607-b2c5b8f8add2",
                        "LastUncertainHighlightColor",
                        RegistryValueKind.DWord,
                        REG_REL_PATH_V4_WORD_SYMBOLIZER,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser),
                }));
        }

        /// <summary>
        /// Adds the three shared settings, a folder whose relative name has two levels, and two
        /// DWord values under the Word\DtpTools subkey, six settings in all.
        /// </summary>
        private void InitializeV4DtpTools()
        {
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaPlusDtpTools, new List<IMigrationPackConfigSetting>()
                {
                    _v4ConfigFileToolPanelFocusShortcut,
                    _v4RegConfigWindowWidth,
                    _v4RegConfigWindowHeight,
                    new MigrationPackConfigFileFolder(
                        "85339531-e3c9-4d16-8eda-7f4c629f6010",
                        "DTP Tools Lists\\Selection Tools",
                        MigrationPackFileRootFolder.JaldeNiaPlusRoamingFolder,
                        "xml"),
                    new MigrationPackRegistryNormalSetting(
                        "f0796ba4-d08a-4ec1-b877-d164a1db53e7",
                        "DefaultShowAdvancedFormatting",
                        RegistryValueKind.DWord,
                        REG_REL_PATH_V4_WORD_DTPTOOLS,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "f87627c7-2ff4-4219-af5e-a35414df23ab",
                        "KeepSubscriptSuperscript",
                        RegistryValueKind.DWord,
                        REG_REL_PATH_V4_WORD_DTPTOOLS,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser),
                }));
        }

        /// <summary>
        /// Adds the three shared settings, two String registry values under the Word\RevAssistant
        /// subkey, and one profiles folder, six settings in all.
        /// </summary>
        private void InitializeV4RevAssistant()
        {
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaPlusRevAssistant, new List<IMigrationPackConfigSetting>()
                {
                    _v4ConfigFileToolPanelFocusShortcut,
                    _v4RegConfigWindowWidth,
                    _v4RegConfigWindowHeight,

                    // reg setting: export to Excel or CSV?
                    new MigrationPackRegistryNormalSetting(
                        "cd43829c-057a-4b62-9d74-0bb3d3c0e1b2",
                        "ExportFormat",
                        RegistryValueKind.String,
                        REG_REL_PATH_V4_WORD_REVASSISTANT,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser),

                    // reg setting: CSV separator
                    new MigrationPackRegistryNormalSetting(
                         "39922a6c-5de5-4291-9f4d-26b489a5b1ea",
                        "CsvSeparator",
                        RegistryValueKind.String,
                        REG_REL_PATH_V4_WORD_REVASSISTANT,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser),

                    // config file setting: format <-> track changes profile files
                    new MigrationPackConfigFileFolder(
                        "c1a1760f-b7d3-401a-8596-ab73eecd936b",
                        "Formatting To Tracked Changes Profiles",
                        MigrationPackFileRootFolder.JaldeNiaPlusRoamingFolder,
                        "xml"),
                }));
        }

        /// <summary>
        /// Adds the three shared settings, a profiles folder, and one DWord value. That value sits
        /// under the v4 General key rather than a tool subkey, next to the shared window size
        /// values.
        /// </summary>
        private void InitializeV4PreflightChecker()
        {
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaPlusPreflightChecker, new List<IMigrationPackConfigSetting>()
                {
                    _v4ConfigFileToolPanelFocusShortcut,
                    _v4RegConfigWindowWidth,
                    _v4RegConfigWindowHeight,

                    // config file setting: preflight check profile files
                    new MigrationPackConfigFileFolder(
                        "dcf1f30f-0bad-47fe-afea-9c6d662b946e",
                        "Pre-flight Checker Profiles",
                        MigrationPackFileRootFolder.JaldeNiaPlusRoamingFolder,
                        "xml"),

                    // reg setting: include hidden formatting
                    new MigrationPackRegistryNormalSetting(
                        "e903957b-add1-4e1a-b435-e44dffe28329",
                        "WordPreflightCheckerDisplayHiddenText",
                        RegistryValueKind.DWord,
                        REG_REL_PATH_V4_GENERAL,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser),
                }));
        }

        /// <summary>
        /// Adds the three shared settings and four DWord values under the
        /// Word\DocumentProcessingTool subkey. It is the only v4 tool without a folder setting.
        /// </summary>
        private void InitializeV4DocProcessingTool()
        {
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaPlusDocProcessingTool, new List<IMigrationPackConfigSetting>()
                {
                    _v4ConfigFileToolPanelFocusShortcut,
                    _v4RegConfigWindowWidth,
                    _v4RegConfigWindowHeight,

                    // reg setting: default processing scope (i.e., radio button in legacy tools)
                    new MigrationPackRegistryNormalSetting(
                        "208d64b9-6eed-46f7-9e4f-8c382b2de6b5",
                        "DefaultProcessingScope",
                        RegistryValueKind.DWord,
                        REG_REL_PATH_V4_DOCPROCESSINGTOOL,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser),

                    // tool window dialog width
                    new MigrationPackRegistryNormalSetting(
                        "6887c2ba-4c90-481d-a12e-1c5b972339ea",
                        "DialogWidth",
                        RegistryValueKind.DWord,
                        REG_REL_PATH_V4_DOCPROCESSINGTOOL,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser),

                    // tool window dialog height
                    new MigrationPackRegistryNormalSetting(
                        "e33e5d84-e66d-41f0-af49-dd3796d2a871",
                        "DialogHeight",
                        RegistryValueKind.DWord,
                        REG_REL_PATH_V4_DOCPROCESSINGTOOL,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser),

                    // tool window splitter distance
                    new MigrationPackRegistryNormalSetting(
                        "7e1ad0cc-3bff-4dcb-a23c-fb3d5a515ef5",
                        "SplitterDistance",
                        RegistryValueKind.DWord,
                        REG_REL_PATH_V4_DOCPROCESSINGTOOL,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser),
                }));
        }

        /// <summary>
        /// Adds the three shared settings, a profiles folder, and DialogWidth and DialogHeight. The
        /// document processing tool uses the same value names under a different subkey, so the two
        /// pairs are separate settings.
        /// </summary>
        private void InitializeV4AuthorAnonymizer()
        {
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaPlusAuthorAnonymizer, new List<IMigrationPackConfigSetting>()
                {
                    _v4ConfigFileToolPanelFocusShortcut,
                    _v4RegConfigWindowWidth,
                    _v4RegConfigWindowHeight,

                    // user may store author-initals mapping files somewhere
                    new MigrationPackConfigFileFolder(
                        "92c3628a-2a3b-4377-8f6a-50cc577eec30",
                        "Author Anonymizer Profiles",
                        MigrationPackFileRootFolder.JaldeNiaPlusRoamingFolder,
                        "xml"),

                    // tool window dimensions
                    new MigrationPackRegistryNormalSetting(
                        "57aa60b7-0692-44c6-b698-b6d9cf11710e",
                        "DialogWidth",
                        RegistryValueKind.DWord,
                        REG_REL_PATH_V4_WORD_AUTHORANONYMIZER,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser),
                    new MigrationPackRegistryNormalSetting(
                        "0e21684c-17d5-4a82-afed-4c7fbeec9838",
                        "DialogHeight",
                        RegistryValueKind.DWord,
                        REG_REL_PATH_V4_WORD_AUTHORANONYMIZER,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser),
                }));
        }

        /// <summary>
        /// Adds the three shared settings and one profiles folder. With four settings it has the
        /// shortest v4 list.
        /// </summary>
        private void InitializeV4DualLangAssistant()
        {
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaPlusDualLangAssistant, new List<IMigrationPackConfigSetting>()
                {
                    _v4ConfigFileToolPanelFocusShortcut,
                    _v4RegConfigWindowWidth,
                    _v4RegConfigWindowHeight,

                    // v4 files to bilingual settings
                    new MigrationPackConfigFileFolder(
                        "4a61bbe6-6c4a-47eb-996b-6bae735ec782",
                        "Dual Language Assistant Profiles",
                        MigrationPackFileRootFolder.JaldeNiaPlusRoamingFolder,
                        "xml"),
                }));
        }

        /// <summary>
        /// Builds twelve setting objects once as locals, then adds three tools that list different
        /// subsets of them. Four locals are listed under all three tools; four others only under
        /// hide/unhide and highlighting; the hidden-text value only under hide/unhide; and the
        /// three multiple find/replace values only under that tool. Because hide/unhide is added
        /// first, it fixes the product for every local it lists.
        /// </summary>
        private void InitializeV4Common()
        {
            // Listed only under JaldeNiaPlusHideUnhide, so its map entry ends up with a single
            // tool even though it is built as a local beside the shared ones.
            MigrationPackRegistryNormalSetting commonRegWordHideDisplayHiddenText = new MigrationPackRegistryNormalSetting(
                        "8605cd35-99ca-4327-a1c8-6e73439a3edb",
                        "WordHideUnhideDisplayHiddenText",
                        RegistryValueKind.DWord,
                        REG_REL_PATH_V4_GENERAL,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser);

            // disable smart quotes		
            MigrationPackRegistryNormalSetting commonRegWordMfrDisableSmartQuotes = new MigrationPackRegistryNormalSetting(
                        "c9c14c4b-fb71-44a8-ae41-37986cb2e1cd",
                        "DisableSmartQuotes",
                        RegistryValueKind.DWord,
                        REG_REL_PATH_V4_WORD_MFR,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser);

            // minimize replaced text
            MigrationPackRegistryNormalSetting commonRegWordMfrLegacyFWS = new MigrationPackRegistryNormalSetting(
                        "bd5939f2-ba2b-4b3a-b826-b8b25685edee",
                        "MinimizeReplacedText",
                        RegistryValueKind.DWord,
                        REG_REL_PATH_V4_WORD_MFR,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser);

            // multiple find replace list default folder
            MigrationPackConfigFileFolder commonConfigFilesWordMfr = new MigrationPackConfigFileFolder(
                        "fea53146-8b68-4a37-b2cf-8d1a77833131",
                        "Multiple Replace Lists",
                        MigrationPackFileRootFolder.JaldeNiaPlusRoamingFolder,
                        "txt");

            // simple search lists default folder
            MigrationPackConfigFileFolder commonConfigFilesSimpleSearchLists = new MigrationPackConfigFileFolder(
                        "ea60d990-552a-45e5-a902-dd14d83181dc",
                        "Simple Search Lists",
                        MigrationPackFileRootFolder.JaldeNiaPlusRoamingFolder,
                        "txt");

            // inline errors with search items
            MigrationPackRegistryNormalSetting commonRegWordSearchItemErrorsWarning = new MigrationPackRegistryNormalSetting(
                        "45254513-4cae-482a-bb3e-b799728018b3",
                        "WordSearchItemErrorsWarning",
                        RegistryValueKind.DWord,
                        REG_REL_PATH_V4_GENERAL,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser);

            // inline errors with post-search items
            MigrationPackRegistryNormalSetting commonRegWordSearchItemPostUpdateErrorsWarning = new MigrationPackRegistryNormalSetting(
                        "0057098c-9fb4-4cd5-a02a-f795bea3a0c5",
                        "WordSearchItemPostUpdateErrorsWarning",
                        RegistryValueKind.DWord,
                        REG_REL_PATH_V4_GENERAL,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser);

            // simple item editor selected expression font size diff
            MigrationPackRegistryNormalSetting commonRegWordSimpleItemEditorExpressionFontSizeDiff = new MigrationPackRegistryNormalSetting(
                        "f3b8ca50-1617-473b-be7a-df6130b50cf9",
                        "SimpleItemEditorExpressionFontSizeDiff",
                        RegistryValueKind.DWord,
                        REG_REL_PATH_V4_GENERAL,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser);

            // search item grid font size diff
            MigrationPackRegistryNormalSetting commonRegWordSearchItemGridFontSizeDiff = new MigrationPackRegistryNormalSetting(
                        "0f86f137-b544-4695-ad04-9b9872aa142a",
                        "SearchItemGridFontSizeDiff",
                        RegistryValueKind.DWord,
                        REG_REL_PATH_V4_GENERAL,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser);

            // simple search item editor dialog size
            MigrationPackRegistryNormalSetting commonRegWordSimpleItemEditorDialogSize = new MigrationPackRegistryNormalSetting(
                        "d6c7b72b-b2de-40e8-aa51-badb9b631f6c",
                        "SimpleItemEditorDialogWidth",
                        RegistryValueKind.DWord,
                        REG_REL_PATH_V4_GENERAL,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser);

            // regex testing ground dialog size
            MigrationPackRegistryNormalSetting commonRegWordRegexTestGroundDialogSize = new MigrationPackRegistryNormalSetting(
                        "174dedba-540b-485e-ae97-a3e832ba536e",
                        "RegexTestingGroundWidthSearchOnly",
                        RegistryValueKind.DWord,
                        REG_REL_PATH_V4_GENERAL,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser);

            // regex testing ground dialog size
            MigrationPackRegistryNormalSetting commonRegWordRegexTestGroundDialogSizeHeight = new MigrationPackRegistryNormalSetting(
                        "ee78209b-4de2-445a-9bab-82100ff559c5",
                        "RegexTestingGroundHeightSearchOnly",
                        RegistryValueKind.DWord,
                        REG_REL_PATH_V4_GENERAL,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser);


            // Thirteen settings: the three shared fields, nine of the locals, and its own warning
            // value under the Word\HideUnhide subkey. As the first of the three tools added here,
            // it creates the map entries, and so fixes the product, for those nine locals.
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaPlusHideUnhide, new List<IMigrationPackConfigSetting>()
                {
                    _v4ConfigFileToolPanelFocusShortcut,
                    _v4RegConfigWindowWidth,
                    _v4RegConfigWindowHeight,
                    commonConfigFilesSimpleSearchLists,
                    commonRegWordSearchItemErrorsWarning,
                    commonRegWordSearchItemPostUpdateErrorsWarning,
                    commonRegWordHideDisplayHiddenText,
                    commonRegWordSimpleItemEditorExpressionFontSizeDiff,
                    commonRegWordSearchItemGridFontSizeDiff,
                    commonRegWordSimpleItemEditorDialogSize,
                    commonRegWordRegexTestGroundDialogSize,
                    commonRegWordRegexTestGroundDialogSizeHeight,
                    // reg setting: warning on editing multiple selected search items
                    new MigrationPackRegistryNormalSetting(
                        "5aa75c69-eda0-4806-aad6-44260eb1332d",
                        "WarningEditingMultipleSelectedSearchItems",
                        RegistryValueKind.DWord,
                        REG_REL_PATH_V4_WORD_HIDEUNHIDE,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser),
                }));

            // Twelve settings: the three shared fields, eight locals and its own warning value.
            // Each of the eight locals already has an entry from hide/unhide, so only their tool
            // sets grow; only the warning value under the Word\HighlighterWord subkey adds a new
            // entry.
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaPlusHighlightingTool, new List<IMigrationPackConfigSetting>()
                {
                    _v4ConfigFileToolPanelFocusShortcut,
                    _v4RegConfigWindowWidth,
                    _v4RegConfigWindowHeight,
                    commonConfigFilesSimpleSearchLists,
                    commonRegWordSearchItemErrorsWarning,
                    commonRegWordSearchItemPostUpdateErrorsWarning,
                    commonRegWordSimpleItemEditorExpressionFontSizeDiff,
                    commonRegWordSearchItemGridFontSizeDiff,
                    commonRegWordSimpleItemEditorDialogSize,
                    commonRegWordRegexTestGroundDialogSize,
                    commonRegWordRegexTestGroundDialogSizeHeight,

                    // reg setting: warning on editing multiple selected search items
                    new MigrationPackRegistryNormalSetting(
                        "14459adf-1897-42bb-b680-3e3cfc2ebc11",
                        "WarningEditingMultipleSelectedSearchItems",
                        RegistryValueKind.DWord,
                        REG_REL_PATH_V4_WORD_HIGHLIGHTER,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser),
                }));

            // Fourteen settings: the three shared fields, seven locals and four settings of its
            // own. The list folder and the two multiple find/replace values are new here and take
            // this tool's product. After this call the tool panel shortcut's set holds ten tools
            // and the search item error warnings' sets hold three.
            _toolInfos.Add(new MigratedToolInfo(
                MigratedTool.JaldeNiaPlusMultipleFindReplace, new List<IMigrationPackConfigSetting>()
                {
                    _v4ConfigFileToolPanelFocusShortcut,
                    _v4RegConfigWindowWidth,
                    _v4RegConfigWindowHeight,
                    commonConfigFilesWordMfr,
                    commonRegWordSearchItemErrorsWarning,
                    commonRegWordSearchItemPostUpdateErrorsWarning,
                    commonRegWordSimpleItemEditorExpressionFontSizeDiff,
                    commonRegWordSearchItemGridFontSizeDiff,
                    commonRegWordMfrDisableSmartQuotes,
                    commonRegWordMfrLegacyFWS,

                    // reg setting: warning on editing multiple selected search items
                    new MigrationPackRegistryNormalSetting(
                        "6f91f112-0e28-4a05-baec-17ccdfde9035",
                        "WarningEditingMultipleSelectedSearchItems",
                        RegistryValueKind.DWord,
                        REG_REL_PATH_V4_WORD_MFR,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser),

                    // reg setting: big size for the simple item editor
                    new MigrationPackRegistryNormalSetting(
                        "cef5fcd2-65f5-4fdd-8193-b424ad222418",
                        "MultipleFindReplaceItemEditorDialogWidth",
                        RegistryValueKind.DWord,
                        REG_REL_PATH_V4_GENERAL,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser),

                    // reg setting: regex testing ground width	        
                    new MigrationPackRegistryNormalSetting(
                        "07e54f8e-b5a0-4b07-9c07-e9f2cbf1f508",
                        "RegexTestingGroundWidthSearchReplace",
                        RegistryValueKind.DWord,
                        REG_REL_PATH_V4_GENERAL,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser),

                    // reg setting: regex testing ground height
                    new MigrationPackRegistryNormalSetting(
                        "08898ba1-cad3-4cd8-a54d-5d1b6eed59e5",
                        "RegexTestingGroundHeightSearchReplace",
                        RegistryValueKind.DWord,
                        REG_REL_PATH_V4_GENERAL,
                        MigrationPackRegistryRootPath.JaldeNiaPlusRegPath,
                        RegistryHive.CurrentUser),
                }));
        }
        #endregion


        #endregion


        #region Initialize library function
        /// <summary>
        /// This function will initialize the library. 
        /// </summary>
        private void InitializeLibrary()
        {
            // create the data
            _toolInfos = new List<MigratedToolInfo>();

            // v3 tools
            InitializeV3MultipleFindReplace();
            // The call order here becomes the order of ToolSettings and decides, for any setting
            // listed under several tools, which tool it takes its product from.
            InitializeV3Correctomatic();
            InitializeV3AutoCadTranslationTool();
            InitializeV3NbspChecker();
            InitializeV3VisioTranslationTool();
            InitializeV3QuotationMagic();
            InitializeV3PowerpointChangeLanguage();
            InitializeV3PowerpointUnbreaker();
            InitializeV3PowerpointTagCleaner();
            InitializeV3ExcelGlossarySearch();
            InitializeV3WordHideUnhide();
            InitializeV3WordExcessiveSpaces();
            InitializeV3WordSegmentHighlight();
            InitializeV3WordDocumentCleaner();
            InitializeV3WordDualLangAssistant();
            InitializeV3WordQuickWorkspaces();
            InitializeV3WordInsertSymbol();
            InitializeV3WordUnbreaker();
            InitializeV3WordSpellcheckingAssistant();
            InitializeV3Utilities();
            // Runs last among the v3 calls and adds three tools at once, bringing the v3 entries
            // to 23.
            InitializeV3Common();

            // v4 tools
            InitializeV4Symbolizer();
            // The v4 methods put the three shared fields into their lists, so they depend on the
            // constructor having assigned those fields before calling InitializeLibrary.
            InitializeV4DtpTools();
            InitializeV4RevAssistant();
            InitializeV4PreflightChecker();
            InitializeV4DocProcessingTool();
            InitializeV4AuthorAnonymizer();
            InitializeV4DualLangAssistant();
            // Adds three tools in one call, bringing the v4 entries to 10 and the whole list to
            // 33. InitializeLookupMaps runs only after this method returns, so any tool appended
            // anywhere in this method is still mapped.
            InitializeV4Common();
        }

        #endregion

        #endregion

    }
}
