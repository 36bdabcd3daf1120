/*
 * Converts a short options-group key into a group display name from the GroupNames resource class.
 * Keys are negative and fall in bands whose resource names share a prefix: -1 to -4 give Snapshot
 * groups, -10 to -16 Model groups, -30 to -32 Script groups and -61 to -71 Module groups.
 */
using Quest.Schema.Common.Interfaces.Localization.Resources.Options;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.Interfaces.Localization.Localizers.Options
{
    public sealed class OptionsGroupResNameLocalizer : CachedLocalizer<short, string>
    {
        /// <summary>
        /// Worked example: -12 matches its case and returns GroupNames.Model_Sync; -5, -20, zero or
        /// any positive value matches nothing and throws.
        /// </summary>
        protected override string GetLocalizedItem(short value)
        {
            switch (value)
            {
                case -1:
                    return GroupNames.Snapshot_DefaultInstance;
                case -2:
                    return GroupNames.Snapshot_Load;
                case -3:
                    return GroupNames.Snapshot_LoadExtra;
                case -4:
                    return GroupNames.Snapshot_Header;
                case -30:
                    return GroupNames.Script_ObjectToAction;
                case -31:
                    return GroupNames.Script_Generator;
                case -32:
                    return GroupNames.Script_Parser;
                case -61:
                    return GroupNames.Module_DDLScripting;
                case -62:
                    return GroupNames.Module_ModelDepends;
                case -63:
                    return GroupNames.Module_PairModelDepends;
                case -64:
                    return GroupNames.Module_ScriptGenerator;
                case -65:
                    return GroupNames.Module_SourcesLoader;
                case -66:
                    return GroupNames.Module_ActionFilter;
                case -67:
                    return GroupNames.Module_DirectSet;
                case -68:
                    return GroupNames.Module_ActionValidator;
                case -69:
                    return GroupNames.Module_BehaviorEmulator;
                case -70:
                    return GroupNames.Module_ActionConverter;
                case -71:
                    return GroupNames.Module_ObjectToAction;
                // The Model band is listed after the Module band, but case order has no effect;
                // only the key's value selects the branch.
                case -10:
                    return GroupNames.Model_Load;
                case -11:
                    return GroupNames.Model_Compare;
                case -12:
                    return GroupNames.Model_Sync;
                case -13:
                    return GroupNames.Model_CompatibilityChecker;
                case -14:
                    return GroupNames.Model_DDLScripting;
                case -15:
                    return GroupNames.Model_Adaptation;
                case -16:
                    return GroupNames.Model_Normalization;
                // Gaps between bands, such as -5 to -9, -17 to -29 and -33 to -60, are not mapped,
                // so a new group number needs a case here before it can be named.
                default:
                    throw new System.ApplicationException("Wrong logical branch.");
            }
        }
    }
}
