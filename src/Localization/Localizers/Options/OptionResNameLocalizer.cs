/*
 * Resolves an int option index to the option's display name from the Names resource class, using
 * one switch over the CommonOptions.Indexes constants inside the protected GetLocalizedItem
 * override. Because the method is protected, only the CachedLocalizer base or a derived type can
 * invoke it. The case list matches OptionDescriptionResNameLocalizer index for index, returning
 * Names entries where that class returns Descriptions entries, so the name and the description of
 * one option come from parallel lookups with the same key.
 */
using Quest.Schema.Common.Interfaces.Localization.Resources.Options;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.Interfaces.Localization.Localizers.Options
{
    /// <summary>
    /// Only int keys equal to one of the listed CommonOptions.Indexes constants produce a name;
    /// there is no fallback text.
    /// </summary>
    public class OptionResNameLocalizer : CachedLocalizer<int, string>
    {
        /// <summary>
        /// Example: the value of CommonOptions.Indexes.Script.Parser.Mode matches its case and
        /// returns Names.Script_Parser_Mode, while a value matching no case throws
        /// ApplicationException rather than returning null or an empty string.
        /// </summary>
        protected override string GetLocalizedItem(int value)
        {
            // The compiler requires the case constants to be distinct, which guards against two
            // options sharing an index but not against an option being left out of this switch.
            switch (value)
            {
                // Snapshot.Load.LoadType is the first case; Snapshot.Header.LoadType near the end
                // is a different constant and resolves to a different name.
                case CommonOptions.Indexes.Snapshot.Load.LoadType:
                    return Names.Snapshot_Load_LoadType;
                case CommonOptions.Indexes.Snapshot.Load.GranularLoadObjects:
                    return Names.Snapshot_Load_GranularLoadObjects;
                case CommonOptions.Indexes.Snapshot.LoadExtra.ExcludeObjectBodies:
                    return Names.Snapshot_LoadExtra_ExcludeObjectBodies;
                case CommonOptions.Indexes.Snapshot.LoadExtra.ExcludeDatabasePrincipals:
                    return Names.Snapshot_LoadExtra_ExcludeDatabasePrincipals;
                case CommonOptions.Indexes.Snapshot.LoadExtra.ExcludeServerPrincipals:
                    return Names.Snapshot_LoadExtra_ExcludeServerPrincipals;
                case CommonOptions.Indexes.Snapshot.LoadExtra.ExcludePermissions:
                    return Names.Snapshot_LoadExtra_ExcludePermissions;
                // Model.Load options start here; the area prefix in each resource member (Load,
                // Sync, CompatibilityChecker, DDLScripting) mirrors the nested class path of its
                // index constant.
                case CommonOptions.Indexes.Model.Load.LoadDepends:
                    return Names.Model_Load_LoadDepends;
                case CommonOptions.Indexes.Model.Load.StoreInMemory:
                    return Names.Model_Load_StoreInMemory;
                case CommonOptions.Indexes.Model.Load.Merge:
                    return Names.Model_Load_Merge;
                case CommonOptions.Indexes.Model.Sync.PrintScriptHeader:
                    return Names.Model_Sync_PrintScriptHeader;
                case CommonOptions.Indexes.Model.Sync.ScriptHeaderProductName:
                    return Names.Model_Sync_ScriptHeaderProductName;
                case CommonOptions.Indexes.Model.Sync.IncludeDependentObjects:
                    return Names.Model_Sync_IncludeDependentObjects;
                case CommonOptions.Indexes.Model.Sync.Encoding:
                    return Names.Model_Sync_Encoding;
                case CommonOptions.Indexes.Model.Sync.GenerationFilePath:
                    return Names.Model_Sync_GenerationFilePath;
                case CommonOptions.Indexes.Model.Sync.GenerationFileDirectory:
                    return Names.Model_Sync_GenerationFileDirectory;
                case CommonOptions.Indexes.Model.Sync.GenerationFileName:
                    return Names.Model_Sync_GenerationFileName;
                // CreateNotSupportedPropertyMessages also appears under Script.ObjectToAction, yet
                // each of the two indexes resolves to its own name.
                case CommonOptions.Indexes.Model.CompatibilityChecker.CreateNotSupportedPropertyMessages:
                    return Names.Model_CompatibilityChecker_CreateNotSupportedPropertyMessages;
                case CommonOptions.Indexes.Model.CompatibilityChecker.CreateNotSupportedObjectMessages:
                    return Names.Model_CompatibilityChecker_CreateNotSupportedObjectMessages;
                case CommonOptions.Indexes.Model.DDLScripting.PrintObjectHeaders:
                    return Names.Model_DDLScripting_PrintObjectHeaders;
                case CommonOptions.Indexes.Model.DDLScripting.DropIfExists:
                    return Names.Model_DDLScripting_DropIfExists;
                case CommonOptions.Indexes.Model.DDLScripting.IncludePropertyDefaults:
                    return Names.Model_DDLScripting_IncludePropertyDefaults;
                case CommonOptions.Indexes.Model.DDLScripting.IncludeDependObjects:
                    return Names.Model_DDLScripting_IncludeDependObjects;
                case CommonOptions.Indexes.Model.DDLScripting.OnlyDepends:
                    return Names.Model_DDLScripting_OnlyDepends;
                // Several members here, such as IncludePropertyDefaults and DropIfExists, repeat
                // member names from Model.DDLScripting but are matched by their own index values.
                case CommonOptions.Indexes.Script.ObjectToAction.ObjectHeaderCommentType:
                    return Names.Script_ObjectToAction_ObjectHeaderCommentType;
                case CommonOptions.Indexes.Script.ObjectToAction.IncludePropertyDefaults:
                    return Names.Script_ObjectToAction_IncludePropertyDefaults;
                case CommonOptions.Indexes.Script.ObjectToAction.ObjectHeaderTemplate:
                    return Names.Script_ObjectToAction_ObjectHeaderTemplate;
                case CommonOptions.Indexes.Script.ObjectToAction.CreateNotSupportedPropertyMessages:
                    return Names.Script_ObjectToAction_CreateNotSupportedPropertyMessages;
                case CommonOptions.Indexes.Script.ObjectToAction.CheckObjectExists:
                    return Names.Script_ObjectToAction_CheckObjectExists;
                case CommonOptions.Indexes.Script.ObjectToAction.DropIfExists:
                    return Names.Script_ObjectToAction_DropIfExists;
                case CommonOptions.Indexes.Script.ObjectToAction.PrintObjectHeader:
                    return Names.Script_ObjectToAction_PrintObjectHeader;
                // Delimiter and AutoDelimiters are separate indexes, so their names are fetched
                // separately.
                case CommonOptions.Indexes.Script.Generator.PrintDefaults:
                    return Names.Script_Generator_PrintDefaults;
                case CommonOptions.Indexes.Script.Generator.AutoDelimiters:
                    return Names.Script_Generator_AutoDelimiters;
                case CommonOptions.Indexes.Script.Generator.GenerateActionHeaders:
                    return Names.Script_Generator_GenerateActionHeaders;
                case CommonOptions.Indexes.Script.Generator.CommentPrintType:
                    return Names.Script_Generator_CommentPrintType;
                case CommonOptions.Indexes.Script.Generator.Delimiter:
                    return Names.Script_Generator_Delimiter;
                case CommonOptions.Indexes.Script.Parser.Mode:
                    return Names.Script_Parser_Mode;
                case CommonOptions.Indexes.Script.Parser.TextStorage:
                    return Names.Script_Parser_TextStorage;
                // Module options begin here; ModelSlotNumber appears under both DDLScripting and
                // ModelDepends and each yields its own Names entry.
                case CommonOptions.Indexes.Module.DDLScripting.ModelSlotNumber:
                    return Names.Module_DDLScripting_ModelSlotNumber;
                case CommonOptions.Indexes.Module.ModelDepends.Options:
                    return Names.Module_ModelDepends_Options;
                case CommonOptions.Indexes.Module.ModelDepends.CalculateDependsForAllAtOnce:
                    return Names.Module_ModelDepends_CalculateDependsForAllAtOnce;
                case CommonOptions.Indexes.Module.ModelDepends.ModelSlotNumber:
                    return Names.Module_ModelDepends_ModelSlotNumber;
                // This Model index is listed among Module cases; only its value matters to the
                // switch, so moving it would not change any result.
                case CommonOptions.Indexes.Model.Normalization.IgnoreList:
                    return Names.Model_Normalization_IgnoreList;
                case CommonOptions.Indexes.Module.ScriptGenerator.DiagnosticActionId:
                    return Names.Module_ScriptGenerator_DiagnosticActionId;
                // ThreadingOptions and NeedMerge are the only SourcesLoader indexes this switch
                // recognizes.
                case CommonOptions.Indexes.Module.SourcesLoader.ThreadingOptions:
                    return Names.Module_SourcesLoader_ThreadingOptions;
                case CommonOptions.Indexes.Module.SourcesLoader.NeedMerge:
                    return Names.Module_SourcesLoader_NeedMerge;
                case CommonOptions.Indexes.Module.ActionFilter.FilteredActionIndexes:
                    return Names.Module_ActionFilter_FilteredActionIndexes;
                // Fourteen DirectSet indexes run from Actions to ObjectMessages; leaving any of
                // them out would make its lookup throw at run time.
                case CommonOptions.Indexes.Module.DirectSet.Actions:
                    return Names.Module_DirectSet_Actions;
                case CommonOptions.Indexes.Module.DirectSet.ActionMessages:
                    return Names.Module_DirectSet_ActionMessages;
                case CommonOptions.Indexes.Module.DirectSet.ScriptContainer:
                    return Names.Module_DirectSet_ScriptContainer;
                case CommonOptions.Indexes.Module.DirectSet.SpecConditions:
                    return Names.Module_DirectSet_SpecConditions;
                case CommonOptions.Indexes.Module.DirectSet.ActionModes:
                    return Names.Module_DirectSet_ActionModes;
                case CommonOptions.Indexes.Module.DirectSet.Divisor:
                    return Names.Module_DirectSet_Divisor;
                case CommonOptions.Indexes.Module.DirectSet.Sources:
                    return Names.Module_DirectSet_Sources;
                // SnapshotLoadOptions and ModelLoadOptions under DirectSet are option indexes of
                // their own, separate from the Snapshot.Load and Model.Load groups above.
                case CommonOptions.Indexes.Module.DirectSet.SnapshotLoadOptions:
                    return Names.Module_DirectSet_SnapshotLoadOptions;
                case CommonOptions.Indexes.Module.DirectSet.ModelLoadOptions:
                    return Names.Module_DirectSet_ModelLoadOptions;
                case CommonOptions.Indexes.Module.DirectSet.Models:
                    return Names.Module_DirectSet_Models;
                case CommonOptions.Indexes.Module.DirectSet.MappingTable:
                    return Names.Module_DirectSet_MappingTable;
                case CommonOptions.Indexes.Module.DirectSet.PairModel:
                    return Names.Module_DirectSet_PairModel;
                case CommonOptions.Indexes.Module.DirectSet.SelectedObjects:
                    return Names.Module_DirectSet_SelectedObjects;
                case CommonOptions.Indexes.Module.DirectSet.ObjectMessages:
                    return Names.Module_DirectSet_ObjectMessages;
                // Snapshot.Header cases are the last ones tested before the default branch.
                case CommonOptions.Indexes.Snapshot.Header.LoadType:
                    return Names.Snapshot_Header_LoadType;
                case CommonOptions.Indexes.Snapshot.Header.DataCreated:
                    return Names.Snapshot_Header_DataCreated;
                case CommonOptions.Indexes.Snapshot.Header.ProductName:
                    return Names.Snapshot_Header_ProductName;
                case CommonOptions.Indexes.Snapshot.Header.ProductVersion:
                    return Names.Snapshot_Header_ProductVersion;
                case CommonOptions.Indexes.Snapshot.Header.CreatedBy:
                    return Names.Snapshot_Header_CreatedBy;
                case CommonOptions.Indexes.Snapshot.Header.Description:
                    return Names.Snapshot_Header_Description;
                // Any index without a case ends here, so adding a constant to
                // CommonOptions.Indexes without a matching Names case compiles but fails when that
                // option's name is requested.
                default:
                    throw new System.ApplicationException("Wrong logical branch.");
            }
        }
    }
}
