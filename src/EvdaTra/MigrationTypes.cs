/*
 * Declares the types the migration code shares. These are the interface that each exportable
 * setting implements, the tools, products and tool groups, the roots that registry paths and files
 * are resolved against, the kinds of setting parameters, and a record that ties a setting to its
 * product and tools.
 */
namespace EvdaTra
{
    /// <summary>
    /// A setting the library knows; the library's single instances are compared by reference.
    /// </summary>
    public interface IMigrationPackConfigSetting
    {
        /// <summary>
        /// The writer puts Id in the id attribute of every pack.xml element it writes for the
        /// setting.
        /// </summary>
        string Id { get; }

        MigrationPackConfigParameterType SettingType { get; }
    }

    /// <summary>
    /// JaldeNia tools are numbered up to 25 (MigrationHelpers.GetToolProduct), JaldeNia+ tools above.
    /// </summary>
    public enum MigratedTool
    {
        /// <summary>
        /// None and Unknown take 0 and 1, so the JaldeNia tools that follow run from 2 to 25.
        /// </summary>
        None = 0,
        Unknown = 1,
        JaldeNiaAutoCadTranslation,
        JaldeNiaExcelGlossarySearch,
        JaldeNiaExcelLanguageCheck,
        JaldeNiaPowerPointChangeLanguage,
        JaldeNiaPowerPointTagCleaner,
        JaldeNiaPowerPointUnbreaker,
        JaldeNiaUtilities,
        JaldeNiaVisioTranslation,
        JaldeNiaWordAutomaticManualLocalisation,
        JaldeNiaWordCorrectomatic,
        JaldeNiaWordDocumentCleaner,
        JaldeNiaWordDualLanguageDocumentAssistant,
        JaldeNiaWordHideUnhide,
        JaldeNiaWordInsertSymbol,
        JaldeNiaWordLanguageCheck,
        JaldeNiaWordMultipleReplace,
        JaldeNiaWordNonbreakingSpaceChecker,
        JaldeNiaWordQuickWorkspaces,
        JaldeNiaWordQuotationMagic,
        JaldeNiaWordRemoveExcessiveSpaces,
        JaldeNiaWordRemoveHighlight,
        JaldeNiaWordSegmentedTextColoringTool,
        JaldeNiaWordSpellcheckAssistant,
        JaldeNiaWordUnbreaker,
        /// <summary>
        /// Set to 26 so the JaldeNia+ tools start right after the last JaldeNia tool; the ten of
        /// them run from 26 to 35.
        /// </summary>
        JaldeNiaPlusHideUnhide = 26,
        JaldeNiaPlusHighlightingTool,
        JaldeNiaPlusMultipleFindReplace,
        JaldeNiaPlusDocProcessingTool,
        JaldeNiaPlusSymbolizer,
        JaldeNiaPlusDtpTools,
        JaldeNiaPlusRevAssistant,
        JaldeNiaPlusPreflightChecker,
        JaldeNiaPlusAuthorAnonymizer,
        JaldeNiaPlusDualLangAssistant,
    }

    public enum MigratedProduct
    {
        None,
        JaldeNia,
        JaldeNiaPlus,
    }

    public enum MigratedToolGroup
    {
        None,
        JaldeNiaWord,
        JaldeNiaExcel,
        JaldeNiaPowerPoint,
        JaldeNiaAutoCad,
        JaldeNiaVisio,
        JaldeNiaUtilities,
    }

    public enum MigrationPackRegistryRootPath
    {
        JaldeNiaRegPath,
        JaldeNiaPlusRegPath,
    }

    public enum MigrationPackFileRootFolder
    {
        /// <summary>
        /// The writer copies files under JaldeNiaFolder from the V3 folder and files under any
        /// other root from the V4 folder.
        /// </summary>
        JaldeNiaFolder,
        JaldeNiaPlusRoamingFolder,
    }

    public enum MigrationPackConfigParameterType
    {
        RegistryValueNormal,
        RegistryValueSequence,
        RegistryFileNameCollection,
        V3ConfigFile,
        V3ConfigFileSetting,
        V3ConfigFileLanguagePairCollection,
        V4ConfigFileSetting,
        ConfigFileFolder,
    }

    /// <summary>
    /// A library setting, the product of the first tool that lists it, and every tool that lists it.
    /// </summary>
    public class MigrationSettingInfo
    {
        /// <summary>
        /// The tools set is stored as the reference passed in, so later changes made through that
        /// reference show here.
        /// </summary>
        public MigrationSettingInfo(IMigrationPackConfigSetting setting, MigratedProduct product, HashSet<MigratedTool> tools)
        {
            Setting = setting;
            Product = product;
            Tools = tools;
        }

        public IMigrationPackConfigSetting Setting { get; }

        public MigratedProduct Product { get; }

        public HashSet<MigratedTool> Tools { get; }
    }
}
