using Quest.Schema.Common.Interfaces.Localization.Resources.Options;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.Interfaces.Localization.Localizers.Options
{
    /// <summary>
    /// Maps each numeric option identifier to its localized display name. It uses the same
    /// identifier set as the description localizer and keeps the same results caching through the
    /// base class.
    /// </summary>
    public class OptionResNameLocalizer : CachedLocalizer<int, string>
    {
        /// <summary>
        /// The valid identifiers must match the description localizer exactly, because an
        /// identifier accepted by one and rejected by the other throws only on one side. For
        /// example, -21800 must exist in both.
        /// </summary>
        protected override string GetLocalizedItem(int value)
        {
            // The cases are unordered, as in the description localizer. Case order has no runtime
            // effect, but duplicate labels would not compile.
            switch (value)
            {
                case -1:
                    return Names.Snapshot_Load_LoadType;
                case -2:
                    return Names.Snapshot_Load_GranularLoadObjects;
                case -102:
                    return Names.Snapshot_LoadExtra_ExcludeObjectBodies;
                case -103:
                    return Names.Snapshot_LoadExtra_ExcludeDatabasePrincipals;
                case -104:
                    return Names.Snapshot_LoadExtra_ExcludeServerPrincipals;
                case -105:
                    return Names.Snapshot_LoadExtra_ExcludePermissions;
                // Model load settings occupy -10801 to -10803.
                case -10801:
                    return Names.Model_Load_LoadDepends;
                case -10802:
                    return Names.Model_Load_StoreInMemory;
                case -10803:
                    return Names.Model_Load_Merge;
                case -11001:
                    return Names.Model_Sync_PrintScriptHeader;
                case -11002:
                    return Names.Model_Sync_ScriptHeaderProductName;
                case -11004:
                    return Names.Model_Sync_IncludeDependentObjects;
                case -11007:
                    return Names.Model_Sync_Encoding;
                case -11003:
                    return Names.Model_Sync_GenerationFilePath;
                case -11005:
                    return Names.Model_Sync_GenerationFileDirectory;
                case -11006:
                    return Names.Model_Sync_GenerationFileName;
                case -11201:
                    return Names.Model_CompatibilityChecker_CreateNotSupportedPropertyMessages;
                case -11202:
                    return Names.Model_CompatibilityChecker_CreateNotSupportedObjectMessages;
                case -11401:
                    return Names.Model_DDLScripting_PrintObjectHeaders;
                case -11402:
                    return Names.Model_DDLScripting_DropIfExists;
                case -11404:
                    return Names.Model_DDLScripting_IncludePropertyDefaults;
                case -11403:
                    return Names.Model_DDLScripting_IncludeDependObjects;
                case -11405:
                    return Names.Model_DDLScripting_OnlyDepends;
                // Script object-to-action settings occupy -201 to -207 and are listed out of
                // numeric order.
                case -206:
                    return Names.Script_ObjectToAction_ObjectHeaderCommentType;
                case -207:
                    return Names.Script_ObjectToAction_IncludePropertyDefaults;
                case -205:
                    return Names.Script_ObjectToAction_ObjectHeaderTemplate;
                case -201:
                    return Names.Script_ObjectToAction_CreateNotSupportedPropertyMessages;
                case -202:
                    return Names.Script_ObjectToAction_CheckObjectExists;
                case -203:
                    return Names.Script_ObjectToAction_DropIfExists;
                case -204:
                    return Names.Script_ObjectToAction_PrintObjectHeader;
                case -401:
                    return Names.Script_Generator_PrintDefaults;
                case -402:
                    return Names.Script_Generator_AutoDelimiters;
                case -403:
                    return Names.Script_Generator_GenerateActionHeaders;
                case -404:
                    return Names.Script_Generator_CommentPrintType;
                case -405:
                    return Names.Script_Generator_Delimiter;
                case -601:
                    return Names.Script_Parser_Mode;
                case -602:
                    return Names.Script_Parser_TextStorage;
                // Module settings in this range use five-digit identifiers starting with -22.
                case -22402:
                    return Names.Module_DDLScripting_ModelSlotNumber;
                case -22601:
                    return Names.Module_ModelDepends_Options;
                case -22603:
                    return Names.Module_ModelDepends_CalculateDependsForAllAtOnce;
                case -22602:
                    return Names.Module_ModelDepends_ModelSlotNumber;
                case -11601:
                    return Names.Model_Normalization_IgnoreList;
                case -22002:
                    return Names.Module_ScriptGenerator_DiagnosticActionId;
                case -22201:
                    return Names.Module_SourcesLoader_ThreadingOptions;
                case -22202:
                    return Names.Module_SourcesLoader_NeedMerge;
                case -21601:
                    return Names.Module_ActionFilter_FilteredActionIndexes;
                case -21800:
                    return Names.Module_DirectSet_Actions;
                case -21801:
                    return Names.Module_DirectSet_ActionMessages;
                case -21802:
                    return Names.Module_DirectSet_ScriptContainer;
                case -21803:
                    return Names.Module_DirectSet_SpecConditions;
                case -21804:
                    return Names.Module_DirectSet_ActionModes;
                case -21805:
                    return Names.Module_DirectSet_Divisor;
                case -21806:
                    return Names.Module_DirectSet_Sources;
                case -21807:
                    return Names.Module_DirectSet_SnapshotLoadOptions;
                case -21808:
                    return Names.Module_DirectSet_ModelLoadOptions;
                case -21809:
                    return Names.Module_DirectSet_Models;
                case -21810:
                    return Names.Module_DirectSet_MappingTable;
                case -21811:
                    return Names.Module_DirectSet_PairModel;
                case -21812:
                    return Names.Module_DirectSet_SelectedObjects;
                case -21813:
                    return Names.Module_DirectSet_ObjectMessages;
                // Snapshot header identifiers -51 to -56 are listed last, though numerically they
                // fall between -2 and -102.
                case -51:
                    return Names.Snapshot_Header_LoadType;
                case -52:
                    return Names.Snapshot_Header_DataCreated;
                case -53:
                    return Names.Snapshot_Header_ProductName;
                case -54:
                    return Names.Snapshot_Header_ProductVersion;
                case -55:
                    return Names.Snapshot_Header_CreatedBy;
                case -56:
                    return Names.Snapshot_Header_Description;
                // An unknown identifier throws rather than yielding an empty name.
                default:
                    throw new System.ApplicationException("Wrong logical branch.");
            }
        }
    }
}
