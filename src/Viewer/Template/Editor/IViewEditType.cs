/*
 * Describes one editable view type: its index, the custom loads and groups it supports, and the
 * tree set exposed through Set.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Viewer.Template;

namespace Quest.Schema.Common.Interfaces.Viewer.Template.Editor
{
    public interface IViewEditType
    {
        int Index { get; }
        IList<ViewSupportedLoad> CustomLoads { get; }
        ViewSupportedGroupList SupportedGroups { get; }

        IViewEditTreeSet Set { get; }
    }
}
