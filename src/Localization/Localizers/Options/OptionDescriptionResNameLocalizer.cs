using Quest.Schema.Common.Interfaces.Localization.Resources.Options;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.Interfaces.Localization.Localizers.Options
{
    /// <summary>
    /// Maps each numeric option identifier to its localized description text. The identifiers are
    /// negative, and they appear to be grouped by range: single digits and low hundreds for
    /// snapshot and script settings, -10801 to -11601 for model settings, and -21601 to -22603 for
    /// module settings. The base class caches results, so each identifier is resolved only once.
    /// </summary>
    public class OptionDescriptionResNameLocalizer : CachedLocalizer<int, string>
    {
        /// <summary>
        /// The identifier must be one of the listed cases. Any other value, including zero or a
        /// positive number, throws instead of returning null or an empty string. Adding an option
        /// therefore needs a new case here and in the matching name localizer.
        /// </summary>
        protected override string GetLocalizedItem(int value)
        {
            // The cases are not in numeric order, for example -11004 comes before -11007 and
            // -11003. Each case is independent, so moving a case has no effect, but every label
            // must stay unique.
            switch (value)
            {
                // Load settings use -1 and -2, while extra load settings start at -102. The gap
                // keeps these two ranges from overlapping.
                case -1:
                    return Descriptions.Snapshot_Load_LoadType;
                case -2:
                    return Descriptions.Snapshot_Load_GranularLoadObjects;
                case -102:
                    return Descriptions.Snapshot_LoadExtra_ExcludeObjectBodies;
                case -103:
                    return Descriptions.Snapshot_LoadExtra_ExcludeDatabasePrincipals;
                case -104:
                    return Descriptions.Snapshot_LoadExtra_ExcludeServerPrincipals;
                case -105:
                    return Descriptions.Snapshot_LoadExtra_ExcludePermissions;
                case -10801:
                    return Descriptions.Model_Load_LoadDepends;
                case -10802:
                    return Descriptions.Model_Load_StoreInMemory;
                case -10803:
                    return Descriptions.Model_Load_Merge;
                case -11001:
                    return Descriptions.Model_Sync_PrintScriptHeader;
                case -11002:
                    return Descriptions.Model_Sync_ScriptHeaderProductName;
                case -11004:
                    return Descriptions.Model_Sync_IncludeDependentObjects;
                case -11007:
                    return Descriptions.Model_Sync_Encoding;
                case -11003:
                    return Descriptions.Model_Sync_GenerationFilePath;
                case -11005:
                    return Descriptions.Model_Sync_GenerationFileDirectory;
                case -11006:
                    return Descriptions.Model_Sync_GenerationFileName;
                case -11201:
                    return Descriptions.Model_CompatibilityChecker_CreateNotSupportedPropertyMessages;
                case -11202:
                    return Descriptions.Model_CompatibilityChecker_CreateNotSupportedObjectMessages;
                case -11401:
                    return Descriptions.Model_DDLScripting_PrintObjectHeaders;
                case -11402:
                    return Descriptions.Model_DDLScripting_DropIfExists;
                case -11404:
                    return Descriptions.Model_DDLScripting_IncludePropertyDefaults;
                case -11403:
                    return Descriptions.Model_DDLScripting_IncludeDependObjects;
                case -11405:
                    return Descriptions.Model_DDLScripting_OnlyDepends;
                // Identifiers -201 to -207 are listed out of order. -206, -207 and -205 are placed
                // before -201.
                case -206:
                    return Descriptions.Script_ObjectToAction_ObjectHeaderCommentType;
                case -207:
                    return Descriptions.Script_ObjectToAction_IncludePropertyDefaults;
                case -205:
                    return Descriptions.Script_ObjectToAction_ObjectHeaderTemplate;
                case -201:
                    return Descriptions.Script_ObjectToAction_CreateNotSupportedPropertyMessages;
                case -202:
                    return Descriptions.Script_ObjectToAction_CheckObjectExists;
                case -203:
                    return Descriptions.Script_ObjectToAction_DropIfExists;
                case -204:
                    return Descriptions.Script_ObjectToAction_PrintObjectHeader;
                case -401:
                    return Descriptions.Script_Generator_PrintDefaults;
                case -402:
                    return Descriptions.Script_Generator_AutoDelimiters;
                case -403:
                    return Descriptions.Script_Generator_GenerateActionHeaders;
                case -404:
                    return Descriptions.Script_Generator_CommentPrintType;
                case -405:
                    return Descriptions.Script_Generator_Delimiter;
                case -601:
                    return Descriptions.Script_Parser_Mode;
                case -602:
                    return Descriptions.Script_Parser_TextStorage;
                case -22402:
                    return Descriptions.Module_DDLScripting_ModelSlotNumber;
                case -22601:
                    return Descriptions.Module_ModelDepends_Options;
                case -22603:
                    return Descriptions.Module_ModelDepends_CalculateDependsForAllAtOnce;
                case -22602:
                    return Descriptions.Module_ModelDepends_ModelSlotNumber;
                case -11601:
                    return Descriptions.Model_Normalization_IgnoreList;
                case -22002:
                    return Descriptions.Module_ScriptGenerator_DiagnosticActionId;
                case -22201:
                    return Descriptions.Module_SourcesLoader_ThreadingOptions;
                case -22202:
                    return Descriptions.Module_SourcesLoader_NeedMerge;
                case -21601:
                    return Descriptions.Module_ActionFilter_FilteredActionIndexes;
                // This DirectSet range starts at -21800, not -21801. That means -21800 is a valid
                // identifier.
                case -21800:
                    return Descriptions.Module_DirectSet_Actions;
                case -21801:
                    return Descriptions.Module_DirectSet_ActionMessages;
                case -21802:
                    return Descriptions.Module_DirectSet_ScriptContainer;
                case -21803:
                    return Descriptions.Module_DirectSet_SpecConditions;
                case -21804:
                    return Descriptions.Module_DirectSet_ActionModes;
                case -21805:
                    return Descriptions.Module_DirectSet_Divisor;
                case -21806:
                    return Descriptions.Module_DirectSet_Sources;
                case -21807:
                    return Descriptions.Module_DirectSet_SnapshotLoadOptions;
                case -21808:
                    return Descriptions.Module_DirectSet_ModelLoadOptions;
                case -21809:
                    return Descriptions.Module_DirectSet_Models;
                case -21810:
                    return Descriptions.Module_DirectSet_MappingTable;
                case -21811:
                    return Descriptions.Module_DirectSet_PairModel;
                case -21812:
                    return Descriptions.Module_DirectSet_SelectedObjects;
                case -21813:
                    return Descriptions.Module_DirectSet_ObjectMessages;
                // Snapshot header fields occupy -51 to -56, between the load and extra load
                // ranges.
                case -51:
                    return Descriptions.Snapshot_Header_LoadType;
                case -52:
                    return Descriptions.Snapshot_Header_DataCreated;
                case -53:
                    return Descriptions.Snapshot_Header_ProductName;
                case -54:
                    return Descriptions.Snapshot_Header_ProductVersion;
                case -55:
                    return Descriptions.Snapshot_Header_CreatedBy;
                case -56:
                    return Descriptions.Snapshot_Header_Description;
                // An unknown identifier is treated as a programming error and is never turned into
                // a fallback text. The exception escapes to the caller of the cache.
                default:
                    throw new System.ApplicationException("Wrong logical branch.");
            }
        }
    }
}
