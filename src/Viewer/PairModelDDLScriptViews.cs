/*
 * Chooses how DDL scripts for a model pair are laid out; AsForTargetVersion is 0, so it is the
 * default value.
 */
using System.Dynamic;
using System.Security.Permissions;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Viewer.Template;

namespace Quest.Schema.Common.Interfaces.Viewer
{
    public enum PairModelDDLScriptViews : byte
    {
        AsForTargetVersion = 0,
        SeparatelyForEachVersion = 1,
    }
}
