/*
 * A generator produces a tree set through GetSet. The set lists its view edit types and looks one
 * up by int index, reporting success through its bool result.
 */
using System.Collections;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Core;

namespace Quest.Schema.Common.Interfaces.Viewer.Template.Editor
{
    public interface IViewEditTreeSet
    {
        ICollection<IViewEditType> ViewTypes { get; }

        bool TryGetViewEditType(int index, out IViewEditType type);
    }

    public interface IViewEditTreeSetGenerator
    {
        IViewEditTreeSet GetSet();
    }
}
