/*
 * Turns an int option index into that option's description text. A single switch inside the
 * GetLocalizedItem override matches the index against the CommonOptions.Indexes constants and
 * returns the paired entry from the Descriptions resource class. Because the method is a protected
 * override of a CachedLocalizer member, only the base class or a derived type can invoke it.
 * OptionResNameLocalizer holds the same list of indexes in the same order but returns Names
 * entries, so the two switches must be kept in step whenever an option is added, removed or
 * renumbered.
 */
using Quest.Schema.Common.Interfaces.Localization.Resources.Options;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.Interfaces.Localization.Localizers.Options
{
    /// <summary>
    /// Keys are int option indexes; the only keys that yield a result are the CommonOptions.Indexes
    /// constants listed in the switch below.
    /// </summary>
    public class OptionDescriptionResNameLocalizer : CachedLocalizer<int, string>
    {
        /// <summary>
        /// Returns the Descriptions entry paired with the given index; for example, passing
        /// CommonOptions.Indexes.Model.Sync.Encoding lands on that case and returns
        /// Descriptions.Model_Sync_Encoding. Any int that equals none of the listed constants
        /// reaches the default branch and throws instead of returning null or an empty string.
        /// </summary>
        protected override string GetLocalizedItem(int value)
        {
            // Case labels in a C# switch must be distinct compile-time constants, so every
            // CommonOptions.Indexes value listed here has to be unique; two options sharing a
            // number would stop this file from compiling rather than silently returning the wrong
            // text.
            switch (value)
            {
                // Snapshot load settings come first; Snapshot.Load.LoadType here and
                // Snapshot.Header.LoadType further down are separate constants with separate
                // descriptions.
                case CommonOptions.Indexes.Snapshot.Load.LoadType:
                    return Descriptions.Snapshot_Load_LoadType;
                case CommonOptions.Indexes.Snapshot.Load.GranularLoadObjects:
                    return Descriptions.Snapshot_Load_GranularLoadObjects;
                case CommonOptions.Indexes.Snapshot.LoadExtra.ExcludeObjectBodies:
                    return Descriptions.Snapshot_LoadExtra_ExcludeObjectBodies;
                case CommonOptions.Indexes.Snapshot.LoadExtra.ExcludeDatabasePrincipals:
                    return Descriptions.Snapshot_LoadExtra_ExcludeDatabasePrincipals;
                case CommonOptions.Indexes.Snapshot.LoadExtra.ExcludeServerPrincipals:
                    return Descriptions.Snapshot_LoadExtra_ExcludeServerPrincipals;
                case CommonOptions.Indexes.Snapshot.LoadExtra.ExcludePermissions:
                    return Descriptions.Snapshot_LoadExtra_ExcludePermissions;
                // Model options are grouped by area (Load, Sync, CompatibilityChecker,
                // DDLScripting); the order of cases has no effect on the result, and only the
                // index value decides which branch runs.
                case CommonOptions.Indexes.Model.Load.LoadDepends:
                    return Descriptions.Model_Load_LoadDepends;
                case CommonOptions.Indexes.Model.Load.StoreInMemory:
                    return Descriptions.Model_Load_StoreInMemory;
                case CommonOptions.Indexes.Model.Load.Merge:
                    return Descriptions.Model_Load_Merge;
                case CommonOptions.Indexes.Model.Sync.PrintScriptHeader:
                    return Descriptions.Model_Sync_PrintScriptHeader;
                case CommonOptions.Indexes.Model.Sync.ScriptHeaderProductName:
                    return Descriptions.Model_Sync_ScriptHeaderProductName;
                case CommonOptions.Indexes.Model.Sync.IncludeDependentObjects:
                    return Descriptions.Model_Sync_IncludeDependentObjects;
                case CommonOptions.Indexes.Model.Sync.Encoding:
                    return Descriptions.Model_Sync_Encoding;
                // Path, directory and file name of the generated file each have their own index
                // and description, so a caller wanting all three must look up each index
                // separately.
                case CommonOptions.Indexes.Model.Sync.GenerationFilePath:
                    return Descriptions.Model_Sync_GenerationFilePath;
                case CommonOptions.Indexes.Model.Sync.GenerationFileDirectory:
                    return Descriptions.Model_Sync_GenerationFileDirectory;
                case CommonOptions.Indexes.Model.Sync.GenerationFileName:
                    return Descriptions.Model_Sync_GenerationFileName;
                case CommonOptions.Indexes.Model.CompatibilityChecker.CreateNotSupportedPropertyMessages:
                    return Descriptions.Model_CompatibilityChecker_CreateNotSupportedPropertyMessages;
                case CommonOptions.Indexes.Model.CompatibilityChecker.CreateNotSupportedObjectMessages:
                    return Descriptions.Model_CompatibilityChecker_CreateNotSupportedObjectMessages;
                case CommonOptions.Indexes.Model.DDLScripting.PrintObjectHeaders:
                    return Descriptions.Model_DDLScripting_PrintObjectHeaders;
                // Model.DDLScripting.DropIfExists and Script.ObjectToAction.DropIfExists below
                // share a member name but are distinct indexes, each mapped to its own
                // description.
                case CommonOptions.Indexes.Model.DDLScripting.DropIfExists:
                    return Descriptions.Model_DDLScripting_DropIfExists;
                case CommonOptions.Indexes.Model.DDLScripting.IncludePropertyDefaults:
                    return Descriptions.Model_DDLScripting_IncludePropertyDefaults;
                case CommonOptions.Indexes.Model.DDLScripting.IncludeDependObjects:
                    return Descriptions.Model_DDLScripting_IncludeDependObjects;
                case CommonOptions.Indexes.Model.DDLScripting.OnlyDepends:
                    return Descriptions.Model_DDLScripting_OnlyDepends;
                // IncludePropertyDefaults and CreateNotSupportedPropertyMessages in this group
                // also exist under Model; the Script versions resolve to their own Descriptions
                // entries.
                case CommonOptions.Indexes.Script.ObjectToAction.ObjectHeaderCommentType:
                    return Descriptions.Script_ObjectToAction_ObjectHeaderCommentType;
                case CommonOptions.Indexes.Script.ObjectToAction.IncludePropertyDefaults:
                    return Descriptions.Script_ObjectToAction_IncludePropertyDefaults;
                case CommonOptions.Indexes.Script.ObjectToAction.ObjectHeaderTemplate:
                    return Descriptions.Script_ObjectToAction_ObjectHeaderTemplate;
                case CommonOptions.Indexes.Script.ObjectToAction.CreateNotSupportedPropertyMessages:
                    return Descriptions.Script_ObjectToAction_CreateNotSupportedPropertyMessages;
                case CommonOptions.Indexes.Script.ObjectToAction.CheckObjectExists:
                    return Descriptions.Script_ObjectToAction_CheckObjectExists;
                case CommonOptions.Indexes.Script.ObjectToAction.DropIfExists:
                    return Descriptions.Script_ObjectToAction_DropIfExists;
                case CommonOptions.Indexes.Script.ObjectToAction.PrintObjectHeader:
                    return Descriptions.Script_ObjectToAction_PrintObjectHeader;
                case CommonOptions.Indexes.Script.Generator.PrintDefaults:
                    return Descriptions.Script_Generator_PrintDefaults;
                case CommonOptions.Indexes.Script.Generator.AutoDelimiters:
                    return Descriptions.Script_Generator_AutoDelimiters;
                case CommonOptions.Indexes.Script.Generator.GenerateActionHeaders:
                    return Descriptions.Script_Generator_GenerateActionHeaders;
                case CommonOptions.Indexes.Script.Generator.CommentPrintType:
                    return Descriptions.Script_Generator_CommentPrintType;
                case CommonOptions.Indexes.Script.Generator.Delimiter:
                    return Descriptions.Script_Generator_Delimiter;
                // Parser has only two indexes here, Mode and TextStorage; any other parser setting
                // would need its own case to be described.
                case CommonOptions.Indexes.Script.Parser.Mode:
                    return Descriptions.Script_Parser_Mode;
                case CommonOptions.Indexes.Script.Parser.TextStorage:
                    return Descriptions.Script_Parser_TextStorage;
                // Module.DDLScripting.ModelSlotNumber and Module.ModelDepends.ModelSlotNumber are
                // two separate indexes with separate descriptions.
                case CommonOptions.Indexes.Module.DDLScripting.ModelSlotNumber:
                    return Descriptions.Module_DDLScripting_ModelSlotNumber;
                case CommonOptions.Indexes.Module.ModelDepends.Options:
                    return Descriptions.Module_ModelDepends_Options;
                case CommonOptions.Indexes.Module.ModelDepends.CalculateDependsForAllAtOnce:
                    return Descriptions.Module_ModelDepends_CalculateDependsForAllAtOnce;
                case CommonOptions.Indexes.Module.ModelDepends.ModelSlotNumber:
                    return Descriptions.Module_ModelDepends_ModelSlotNumber;
                // Model.Normalization.IgnoreList sits among the Module cases, but placement in the
                // switch does not matter; it is matched purely by its value.
                case CommonOptions.Indexes.Model.Normalization.IgnoreList:
                    return Descriptions.Model_Normalization_IgnoreList;
                case CommonOptions.Indexes.Module.ScriptGenerator.DiagnosticActionId:
                    return Descriptions.Module_ScriptGenerator_DiagnosticActionId;
                case CommonOptions.Indexes.Module.SourcesLoader.ThreadingOptions:
                    return Descriptions.Module_SourcesLoader_ThreadingOptions;
                case CommonOptions.Indexes.Module.SourcesLoader.NeedMerge:
                    return Descriptions.Module_SourcesLoader_NeedMerge;
                case CommonOptions.Indexes.Module.ActionFilter.FilteredActionIndexes:
                    return Descriptions.Module_ActionFilter_FilteredActionIndexes;
                // DirectSet has the most entries of any group; each of its indexes, from Actions
                // through ObjectMessages, needs a case here or a lookup for it throws.
                case CommonOptions.Indexes.Module.DirectSet.Actions:
                    return Descriptions.Module_DirectSet_Actions;
                case CommonOptions.Indexes.Module.DirectSet.ActionMessages:
                    return Descriptions.Module_DirectSet_ActionMessages;
                case CommonOptions.Indexes.Module.DirectSet.ScriptContainer:
                    return Descriptions.Module_DirectSet_ScriptContainer;
                case CommonOptions.Indexes.Module.DirectSet.SpecConditions:
                    return Descriptions.Module_DirectSet_SpecConditions;
                case CommonOptions.Indexes.Module.DirectSet.ActionModes:
                    return Descriptions.Module_DirectSet_ActionModes;
                case CommonOptions.Indexes.Module.DirectSet.Divisor:
                    return Descriptions.Module_DirectSet_Divisor;
                case CommonOptions.Indexes.Module.DirectSet.Sources:
                    return Descriptions.Module_DirectSet_Sources;
                case CommonOptions.Indexes.Module.DirectSet.SnapshotLoadOptions:
                    return Descriptions.Module_DirectSet_SnapshotLoadOptions;
                case CommonOptions.Indexes.Module.DirectSet.ModelLoadOptions:
                    return Descriptions.Module_DirectSet_ModelLoadOptions;
                case CommonOptions.Indexes.Module.DirectSet.Models:
                    return Descriptions.Module_DirectSet_Models;
                case CommonOptions.Indexes.Module.DirectSet.MappingTable:
                    return Descriptions.Module_DirectSet_MappingTable;
                case CommonOptions.Indexes.Module.DirectSet.PairModel:
                    return Descriptions.Module_DirectSet_PairModel;
                case CommonOptions.Indexes.Module.DirectSet.SelectedObjects:
                    return Descriptions.Module_DirectSet_SelectedObjects;
                case CommonOptions.Indexes.Module.DirectSet.ObjectMessages:
                    return Descriptions.Module_DirectSet_ObjectMessages;
                // The six Snapshot.Header indexes end the list and are the last values checked
                // before the default branch.
                case CommonOptions.Indexes.Snapshot.Header.LoadType:
                    return Descriptions.Snapshot_Header_LoadType;
                case CommonOptions.Indexes.Snapshot.Header.DataCreated:
                    return Descriptions.Snapshot_Header_DataCreated;
                case CommonOptions.Indexes.Snapshot.Header.ProductName:
                    return Descriptions.Snapshot_Header_ProductName;
                case CommonOptions.Indexes.Snapshot.Header.ProductVersion:
                    return Descriptions.Snapshot_Header_ProductVersion;
                case CommonOptions.Indexes.Snapshot.Header.CreatedBy:
                    return Descriptions.Snapshot_Header_CreatedBy;
                case CommonOptions.Indexes.Snapshot.Header.Description:
                    return Descriptions.Snapshot_Header_Description;
                // Reached by any index with no case above; the ApplicationException propagates out
                // of GetLocalizedItem to the base-class member that invoked it, so an option added
                // to CommonOptions but missing here fails at lookup time, not at compile time.
                default:
                    throw new System.ApplicationException("Wrong logical branch.");
            }
        }
    }
}
