using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
#if NETFRAMEWORK
#else
using Microsoft.Win32;
#endif


namespace EvdaTra
{
    public static class MigrationHelpers
    {
        private const string RegPathJaldeNia = @"Software\VB and VBA Program Settings\JaldeNia";
        private const string RegPathJaldeNiaPlus = @"Software\JaldeNia+";

        public const string V3ConfigFileExtension = ".cfg";
        public const string V4ConfigFileExtensionText = ".txt";
        public const string V4ConfigFileExtensionXml = ".xml";
        public const string MigrationPackExtension = ".zip";
        public const string MigrationPackExtensionNoPeriod = "zip";
        public const string MigrationPackInfoFileName = "pack.xml";

        public const string JaldeNiaId = "929779bd-323d-4a1c-b4c2-5b2433eb6a0b";
        public const string JaldeNiaPlusId = "15387381-5d11-4c9c-87c0-a28bf810a391";

        public const string JaldeNiaConfigFileName = "JaldeNia.cfg";
        public const string JaldeNiaConfigFileId = "3f5ae0cf-0bac-491e-9cd8-f3dd2e1e69a0";
        public const string JaldeNiaPlusConfigFileName = "configuration.txt";
        public const string JaldeNiaPlusConfigFileId = "e067e2e0-49ef-4e07-aee6-0176dd62be2d";

        public static HashSet<MigratedProduct> GetInstalledProductsHashSet()
        {
            HashSet<MigratedProduct> result = new HashSet<MigratedProduct>();
            
            string jaldeniaConfigFile = AppHelpers.GetJaldeNiaV3ConfigFileLocation();
            if (!string.IsNullOrEmpty(jaldeniaConfigFile) && File.Exists(jaldeniaConfigFile))
            {
                result.Add(MigratedProduct.JaldeNia);
            }
            
            if (AppHelpers.IsJaldeNiaPlusInstalled())
            {
                result.Add(MigratedProduct.JaldeNiaPlus);
            }

            return result;
        }

        public static string GetProductConfigFileName(MigratedProduct product)
        {
            if (product == MigratedProduct.JaldeNia)
            {
                return JaldeNiaConfigFileName;
            }

            if (product == MigratedProduct.JaldeNiaPlus)
            {
                return JaldeNiaPlusConfigFileName;
            }

            throw new InvalidOperationException($"No configuration file exists for product {product}.");
        }

        public static string GetProductFolderNameForEnum(MigratedProduct product)
        {
            switch (product)
            {
                case MigratedProduct.JaldeNia:
                    return "JaldeNia";
                case MigratedProduct.JaldeNiaPlus:
                    return "JaldeNia+";
                default:
                    throw new InvalidOperationException($"unknown product '{product}'");
            }
        }

        public static string GetProductTitleForEnum(MigratedProduct product)
        {
            switch (product)
            {
                case MigratedProduct.JaldeNia:
                    return "JaldeNia";
                case MigratedProduct.JaldeNiaPlus:
                    return "JaldeNia+";
                default:
                    throw new InvalidOperationException($"unknown product '{product}'");
            }
        }

        public static MigratedProduct GetToolProduct(MigratedTool tool)
        {
            if ((int)tool <= 25)
            {
                return MigratedProduct.JaldeNia;
            }

            return MigratedProduct.JaldeNiaPlus;
        }

        public static MigratedProduct GetFirstProduct(HashSet<MigratedTool> tools)
        {
            if (tools.Count == 0)
            {
                return MigratedProduct.None;
            }

            foreach (MigratedTool tool in tools)
            {
                MigratedProduct product = GetToolProduct(tool);
                if (product != MigratedProduct.None)
                {
                    return product;
                }
            }

            return MigratedProduct.None;
        }

        public static string GetProductId(MigratedProduct product)
        {
            if (product == MigratedProduct.JaldeNia)
            {
                return JaldeNiaId;
            }

            if (product == MigratedProduct.JaldeNiaPlus)
            {
                return JaldeNiaPlusId;
            }

            return string.Empty;
        }

        public static string GetConfigurationFileZipLocationByFileId(string productId)
        {
            switch (productId)
            {
                case JaldeNiaConfigFileId:
                    return $"{GetProductTitleForEnum(MigratedProduct.JaldeNia)}/{JaldeNiaConfigFileName}";
                case JaldeNiaPlusConfigFileId:
                    return $"{GetProductTitleForEnum(MigratedProduct.JaldeNiaPlus)}/{JaldeNiaPlusConfigFileName}";
                default:
                    throw new InvalidOperationException($"Unknown product ID '{productId}'");
            }
        }

        public static MigratedProduct GetConfigurationFileProductByFileId(string productId)
        {
            switch (productId)
            {
                case JaldeNiaConfigFileId:
                    return MigratedProduct.JaldeNia;
                case JaldeNiaPlusConfigFileId:
                    return MigratedProduct.JaldeNiaPlus;
                default:
                    throw new InvalidOperationException($"Unknown product ID '{productId}'");
            }
        }

        public static string GetToolIdForEnum(MigratedTool tool)
        {
            switch (tool)
            {
                case MigratedTool.JaldeNiaAutoCadTranslation:
                    return "tt-autocad-translation";
                case MigratedTool.JaldeNiaExcelGlossarySearch:
                    return "tt-glossary-search";
                case MigratedTool.JaldeNiaExcelLanguageCheck:
                    return "tt-excel-language-check";
                case MigratedTool.JaldeNiaPowerPointChangeLanguage:
                    return "tt-powerpoint-change-language";
                case MigratedTool.JaldeNiaPowerPointTagCleaner:
                    return "tt-powerpoint-tag-cleaner";
                case MigratedTool.JaldeNiaPowerPointUnbreaker:
                    return "tt-powerpoint-unbreaker";
                case MigratedTool.JaldeNiaUtilities:
                    return "tt-utilities";
                case MigratedTool.JaldeNiaVisioTranslation:
                    return "tt-visio-translation";
                case MigratedTool.JaldeNiaWordAutomaticManualLocalisation:
                    return "tt-localization";
                case MigratedTool.JaldeNiaWordCorrectomatic:
                    return "tt-correctomatic";
                case MigratedTool.JaldeNiaWordDocumentCleaner:
                    return "tt-doccleaner";
                case MigratedTool.JaldeNiaWordDualLanguageDocumentAssistant:
                    return "tt-dual-language-assistant";
                case MigratedTool.JaldeNiaWordHideUnhide:
                    return "tt-hide-unhide";
                case MigratedTool.JaldeNiaWordInsertSymbol:
                    return "tt-insert-symbol";
                case MigratedTool.JaldeNiaWordLanguageCheck:
                    return "tt-word-language-check";
                case MigratedTool.JaldeNiaWordMultipleReplace:
                    return "tt-multiple-replace";
                case MigratedTool.JaldeNiaWordNonbreakingSpaceChecker:
                    return "tt-nbsp-checker";
                case MigratedTool.JaldeNiaWordQuickWorkspaces:
                    return "tt-quick-workspaces";
                case MigratedTool.JaldeNiaWordQuotationMagic:
                    return "tt-quotation-magic";
                case MigratedTool.JaldeNiaWordRemoveExcessiveSpaces:
                    return "tt-remove-excessive-spaces";
                case MigratedTool.JaldeNiaWordRemoveHighlight:
                    return "tt-word-remove-highlight";
                case MigratedTool.JaldeNiaWordSegmentedTextColoringTool:
                    return "tt-segmented-text-colorizer";
                case MigratedTool.JaldeNiaWordSpellcheckAssistant:
                    return "tt-spellcheck-assistant";
                case MigratedTool.JaldeNiaWordUnbreaker:
                    return "tt-unbreaker";
                case MigratedTool.JaldeNiaPlusHideUnhide:
                    return "ttplus-word-hide-unhide";
                case MigratedTool.JaldeNiaPlusHighlightingTool:
                    return "ttplus-word-highlighter";
                case MigratedTool.JaldeNiaPlusMultipleFindReplace:
                    return "ttplus-word-multiplefindreplace";
                case MigratedTool.JaldeNiaPlusDocProcessingTool:
                    return "ttplus-word-document-processing-tool";
                case MigratedTool.JaldeNiaPlusSymbolizer:
                    return "ttplus-word-symbolizer";
                case MigratedTool.JaldeNiaPlusDtpTools:
                    return "ttplus-word-dtptools";
                case MigratedTool.JaldeNiaPlusRevAssistant:
                    return "ttplus-word-revassistant";
                case MigratedTool.JaldeNiaPlusPreflightChecker:
                    return "ttplus-word-preflightchecker";
                case MigratedTool.JaldeNiaPlusAuthorAnonymizer:
                    return "ttplus-word-authoranonymizer";
                case MigratedTool.JaldeNiaPlusDualLangAssistant:
                    return "ttplus-word-duallanguageassistant";
                default:
                    return string.Empty;
            }
        }

        public static MigratedTool GetEnumValueForToolId(string toolId)
        {
            if (string.IsNullOrEmpty(toolId))
            {
                return MigratedTool.None;
            }
            
            switch (toolId.ToLowerInvariant())
            {
                case "tt-autocad-translation":
                    return MigratedTool.JaldeNiaAutoCadTranslation;
                case "tt-glossary-search":
                    return MigratedTool.JaldeNiaExcelGlossarySearch;
                case "tt-excel-language-check":
                    return MigratedTool.JaldeNiaExcelLanguageCheck;
                case "tt-powerpoint-change-language":
                    return MigratedTool.JaldeNiaPowerPointChangeLanguage;
                case "tt-powerpoint-tag-cleaner":
                    return MigratedTool.JaldeNiaPowerPointTagCleaner;
                case "tt-powerpoint-unbreaker":
                    return MigratedTool.JaldeNiaPowerPointUnbreaker;
                case "tt-utilities":
                    return MigratedTool.JaldeNiaUtilities;
                case "tt-visio-translation":
                    return MigratedTool.JaldeNiaVisioTranslation;
                case "tt-localization":
                    return MigratedTool.JaldeNiaWordAutomaticManualLocalisation;
                case "tt-correctomatic":
                    return MigratedTool.JaldeNiaWordCorrectomatic;
                case "tt-doccleaner":
                    return MigratedTool.JaldeNiaWordDocumentCleaner;
                case "tt-dual-language-assistant":
                    return MigratedTool.JaldeNiaWordDualLanguageDocumentAssistant;
                case "tt-hide-unhide":
                    return MigratedTool.JaldeNiaWordHideUnhide;
                case "tt-insert-symbol":
                    return MigratedTool.JaldeNiaWordInsertSymbol;
                case "tt-word-language-check":
                    return MigratedTool.JaldeNiaWordLanguageCheck;
                case "tt-multiple-replace":
                    return MigratedTool.JaldeNiaWordMultipleReplace;
                case "tt-nbsp-checker":
                    return MigratedTool.JaldeNiaWordNonbreakingSpaceChecker;
                case "tt-quick-workspaces":
                    return MigratedTool.JaldeNiaWordQuickWorkspaces;
                case "tt-quotation-magic":
                    return MigratedTool.JaldeNiaWordQuotationMagic;
                case "tt-remove-excessive-spaces":
                    return MigratedTool.JaldeNiaWordRemoveExcessiveSpaces;
                case "tt-word-remove-highlight":
                    return MigratedTool.JaldeNiaWordRemoveHighlight;
                case "tt-segmented-text-colorizer":
                    return MigratedTool.JaldeNiaWordSegmentedTextColoringTool;
                case "tt-spellcheck-assistant":
                    return MigratedTool.JaldeNiaWordSpellcheckAssistant;
                case "tt-unbreaker":
                    return MigratedTool.JaldeNiaWordUnbreaker;
                case "ttplus-word-hide-unhide":
                    return MigratedTool.JaldeNiaPlusHideUnhide;
                case "ttplus-word-highlighter":
                    return MigratedTool.JaldeNiaPlusHighlightingTool;
                case "ttplus-word-multiplefindreplace":
                    return MigratedTool.JaldeNiaPlusMultipleFindReplace;
                case "ttplus-word-document-processing-tool":
                    return MigratedTool.JaldeNiaPlusDocProcessingTool;
                case "ttplus-word-symbolizer":
                    return MigratedTool.JaldeNiaPlusSymbolizer;
                case "ttplus-word-dtptools":
                    return MigratedTool.JaldeNiaPlusDtpTools;
                case "ttplus-word-revassistant":
                    return MigratedTool.JaldeNiaPlusRevAssistant;
                case "ttplus-word-preflightchecker":
                    return MigratedTool.JaldeNiaPlusPreflightChecker;
                case "ttplus-word-authoranonymizer":
                    return MigratedTool.JaldeNiaPlusAuthorAnonymizer;
                case "ttplus-word-duallanguageassistant":
                    return MigratedTool.JaldeNiaPlusDualLangAssistant;
                default:
                    return MigratedTool.None;
            }
        }

        public static MigratedToolGroup GetToolGroup(MigratedTool tool)
        {
            switch (tool)
            {
                case MigratedTool.JaldeNiaAutoCadTranslation:
                    return MigratedToolGroup.JaldeNiaAutoCad;
                case MigratedTool.JaldeNiaExcelGlossarySearch:
                case MigratedTool.JaldeNiaExcelLanguageCheck:
                    return MigratedToolGroup.JaldeNiaExcel;
                case MigratedTool.JaldeNiaPowerPointChangeLanguage:
                case MigratedTool.JaldeNiaPowerPointTagCleaner:
                case MigratedTool.JaldeNiaPowerPointUnbreaker:
                    return MigratedToolGroup.JaldeNiaPowerPoint;
                case MigratedTool.JaldeNiaUtilities:
                    return MigratedToolGroup.JaldeNiaUtilities;
                case MigratedTool.JaldeNiaVisioTranslation:
                    return MigratedToolGroup.JaldeNiaVisio;
                case MigratedTool.JaldeNiaWordAutomaticManualLocalisation:
                case MigratedTool.JaldeNiaWordCorrectomatic:
                case MigratedTool.JaldeNiaWordDocumentCleaner:
                case MigratedTool.JaldeNiaWordDualLanguageDocumentAssistant:
                case MigratedTool.JaldeNiaWordHideUnhide:
                case MigratedTool.JaldeNiaWordInsertSymbol:
                case MigratedTool.JaldeNiaWordLanguageCheck:
                case MigratedTool.JaldeNiaWordMultipleReplace:
                case MigratedTool.JaldeNiaWordNonbreakingSpaceChecker:
                case MigratedTool.JaldeNiaWordQuickWorkspaces:
                case MigratedTool.JaldeNiaWordQuotationMagic:
                case MigratedTool.JaldeNiaWordRemoveExcessiveSpaces:
                case MigratedTool.JaldeNiaWordRemoveHighlight:
                case MigratedTool.JaldeNiaWordSegmentedTextColoringTool:
                case MigratedTool.JaldeNiaWordSpellcheckAssistant:
                case MigratedTool.JaldeNiaWordUnbreaker:
                    return MigratedToolGroup.JaldeNiaWord;
                default:
                    return MigratedToolGroup.None;
            }
        }

        public static string GetToolGroupTitleForEnum(MigratedToolGroup toolGroup)
        {
            switch (toolGroup)
            {
                case MigratedToolGroup.JaldeNiaWord:
                    return "JaldeNia for Word";
                case MigratedToolGroup.JaldeNiaExcel:
                    return "JaldeNia for Excel";
                case MigratedToolGroup.JaldeNiaPowerPoint:
                    return "JaldeNia for PowerPoint";
                case MigratedToolGroup.JaldeNiaAutoCad:
                    return "JaldeNia for AutoCAD/BricsCAD";
                case MigratedToolGroup.JaldeNiaUtilities:
                    return "JaldeNia Utilities";
                case MigratedToolGroup.JaldeNiaVisio:
                    return "JaldeNia for Visio";
                default:
                    return string.Empty;
            }
        }

        public static List<MigratedToolGroup> GetSortedToolGroupList()
        {
            return new List<MigratedToolGroup> {
                MigratedToolGroup.JaldeNiaWord, 
                MigratedToolGroup.JaldeNiaExcel, 
                MigratedToolGroup.JaldeNiaPowerPoint, 
                MigratedToolGroup.JaldeNiaAutoCad,
                MigratedToolGroup.JaldeNiaVisio,
                MigratedToolGroup.JaldeNiaUtilities,
            };
        }


        public static int GetToolProductSortingOrder(MigratedProduct toolProduct)
        {
            if (toolProduct == MigratedProduct.JaldeNiaPlus)
            {
                return 1;
            }

            if (toolProduct == MigratedProduct.JaldeNia)
            {
                return 2;
            }

            return 0;
        }


        public static int GetToolGroupSortingOrder(MigratedToolGroup toolGroup)
        {
            switch (toolGroup)
            {
                case MigratedToolGroup.JaldeNiaWord:
                    return 1;
                case MigratedToolGroup.JaldeNiaExcel:
                    return 2;
                case MigratedToolGroup.JaldeNiaPowerPoint:
                    return 3;
                case MigratedToolGroup.JaldeNiaAutoCad:
                    return 4;
                case MigratedToolGroup.JaldeNiaVisio:
                    return 5;
                case MigratedToolGroup.JaldeNiaUtilities:
                    return 6;
                default:
                    return 0;
            }
        }

        public static List<MigratedTool> GetSortedToolList()
        {
            var sortedList = Enum.GetValues(typeof(MigratedTool))
                .Cast<MigratedTool>()
                .Select(x =>
                {
                    MigratedToolGroup group = GetToolGroup(x);
                    MigratedProduct product = GetToolProduct(x);
                    int groupSortingOrder = GetToolGroupSortingOrder(group);
                    int productSortingOrder = GetToolProductSortingOrder(product);
                    string title = GetToolTitleForEnum(x);
                    return (Tool: x, Title: title, ProductSortingOrder: productSortingOrder, GroupSortingOrder: groupSortingOrder);
                })
                .ToList();
            
            sortedList.Sort((x,y) => CompareTool(x,y));
            return sortedList.Select(x => x.Tool).ToList();
        }

        
        public static string GetRegistryPathForRootPathEnum(MigrationPackRegistryRootPath rootRegistryPath)
        {
            switch (rootRegistryPath)
            {
                case MigrationPackRegistryRootPath.JaldeNiaRegPath:
                    return RegPathJaldeNia;
                case MigrationPackRegistryRootPath.JaldeNiaPlusRegPath:
                    return RegPathJaldeNiaPlus;
                default:
                    return string.Empty;
            }
        }


        public static string GetRegistryHivePrefix(
#if NETFRAMEWORK
            Microsoft.Win32.RegistryHive hive
#else
            RegistryHive hive
#endif
            )
        {
            switch (hive)
            {
                case Microsoft.Win32.RegistryHive.ClassesRoot:
                    return "HKEY_CLASSES_ROOT\\";
                case Microsoft.Win32.RegistryHive.CurrentUser:
                    return "HKEY_CURRENT_USER\\";
                case Microsoft.Win32.RegistryHive.LocalMachine:
                    return "HKEY_LOCAL_MACHINE\\";
                case Microsoft.Win32.RegistryHive.Users:
                    return "HKEY_USERS\\";
#if !NETFRAMEWORK
                case Microsoft.Win32.RegistryHive.CurrentConfig:
                    return "HKEY_CURRENT_CONFIG\\";
#endif
                default:
                    throw new ArgumentOutOfRangeException("hive", hive, null);
            }
        }

        public static string GetFullRegistryPath(MigrationPackRegistryRootPath rootRegistryPath, string relativeRegPath)
        {
            string rootPath = GetRegistryPathForRootPathEnum(rootRegistryPath);
            if (string.IsNullOrEmpty(rootPath))
            {
                return string.Empty;
            }
            
            if (string.IsNullOrEmpty(relativeRegPath))
            {
                return rootPath;
            }

            return $"{rootPath}\\{relativeRegPath}";
        }

        private static int CompareTool((MigratedTool Tool, string Title, int ProductSortingOrder, int GroupSortingOrder) toolX, (MigratedTool Tool, string Title, int ProductSortingOrder, int GroupSortingOrder) toolY)
        {
            int result = toolX.ProductSortingOrder.CompareTo(toolY.ProductSortingOrder);
            if (result != 0)
            {
                return result;
            }

            result = toolX.GroupSortingOrder.CompareTo(toolY.GroupSortingOrder);
            if (result != 0)
            {
                return result;
            }

            return string.Compare(toolX.Title, toolY.Title, StringComparison.OrdinalIgnoreCase);
        }

        public static string GetToolTitleForEnum(MigratedTool tool)
        {
            switch (tool)
            {
                case MigratedTool.JaldeNiaAutoCadTranslation:
                    return "CAD Translation";
                case MigratedTool.JaldeNiaExcelGlossarySearch:
                    return "Glossary Search";
                case MigratedTool.JaldeNiaExcelLanguageCheck:
                    return "Language Check";
                case MigratedTool.JaldeNiaPowerPointChangeLanguage:
                    return "Change Language";
                case MigratedTool.JaldeNiaPowerPointTagCleaner:
                    return "Tag Cleaner";
                case MigratedTool.JaldeNiaPowerPointUnbreaker:
                    return "Unbreaker";
                case MigratedTool.JaldeNiaUtilities:
                    return "JaldeNia Utilities";
                case MigratedTool.JaldeNiaVisioTranslation:
                    return "Visio Translation";
                case MigratedTool.JaldeNiaWordAutomaticManualLocalisation:
                    return "Automatic and Manual Localisation";
                case MigratedTool.JaldeNiaWordCorrectomatic:
                    return "Correctomatic";
                case MigratedTool.JaldeNiaWordDocumentCleaner:
                    return "Document Cleaner";
                case MigratedTool.JaldeNiaWordDualLanguageDocumentAssistant:
                    return "Dual Language Document Assistant";
                case MigratedTool.JaldeNiaWordHideUnhide:
                    return "Hide/Unhide Text";
                case MigratedTool.JaldeNiaWordInsertSymbol:
                    return "Insert Symbol";
                case MigratedTool.JaldeNiaWordLanguageCheck:
                    return "Language Check";
                case MigratedTool.JaldeNiaWordMultipleReplace:
                    return "Multiple Replace";
                case MigratedTool.JaldeNiaWordNonbreakingSpaceChecker:
                    return "Non-breaking Space Checker";
                case MigratedTool.JaldeNiaWordQuickWorkspaces:
                    return "Quick Workspaces";
                case MigratedTool.JaldeNiaWordQuotationMagic:
                    return "Quotation Magic";
                case MigratedTool.JaldeNiaWordRemoveExcessiveSpaces:
                    return "Remove Excessive Spaces";
                case MigratedTool.JaldeNiaWordRemoveHighlight:
                    return "Remove Highlight";
                case MigratedTool.JaldeNiaWordSegmentedTextColoringTool:
                    return "Segmented Text Coloring Tool";
                case MigratedTool.JaldeNiaWordSpellcheckAssistant:
                    return "Spellcheck Assistant";
                case MigratedTool.JaldeNiaWordUnbreaker:
                    return "Unbreaker";
                case MigratedTool.JaldeNiaPlusHideUnhide:
                    return "Hide/Unhide Text";
                case MigratedTool.JaldeNiaPlusHighlightingTool:
                    return "Highlighting Tool";
                case MigratedTool.JaldeNiaPlusMultipleFindReplace:
                    return "Multiple Find & Replace";
                case MigratedTool.JaldeNiaPlusDocProcessingTool:
                    return "Document Processing Tool";
                case MigratedTool.JaldeNiaPlusSymbolizer:
                    return "Spacing, Punctuation and Symbol Correction Tool";
                case MigratedTool.JaldeNiaPlusDtpTools:
                    return "DTP Tools";
                case MigratedTool.JaldeNiaPlusRevAssistant:
                    return "Tracked Changes Assistant";
                case MigratedTool.JaldeNiaPlusPreflightChecker:
                    return "Pre-flight Checker";
                case MigratedTool.JaldeNiaPlusAuthorAnonymizer:
                    return "Author Anonymizer";
                case MigratedTool.JaldeNiaPlusDualLangAssistant:
                    return "Dual Language Document Assistant";
                default:
                    return string.Empty;
            }
        }

        public static Regex GetRegexForRegistrySequenceSetting(MigrationPackRegistrySequenceSetting regSequenceSetting)
        {
            string sequenceRegEx = Regex.Escape(regSequenceSetting.SequenceMask).Replace("0", "\\d");
            return new Regex("^" + Regex.Escape(regSequenceSetting.BaseName) + "(" + sequenceRegEx + ")\\s*$",
                RegexOptions.IgnoreCase);
        }

        public static Regex GetRegexForRegistryFileNameSetting(MigrationPackRegistryFileNameSetting regFileNameSetting)
        {
            return new Regex("^" + Regex.Escape(regFileNameSetting.BaseName) + @"\[([^]]+)\]\s*$",
                RegexOptions.IgnoreCase);
        }
    }
}
