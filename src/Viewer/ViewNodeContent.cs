using System;

namespace Quest.Schema.Common.Interfaces.Viewer
{
    /// <summary>
    /// Base of what a view shows for one tree node.
    /// </summary>
    [Serializable]
    public abstract class ViewNodeContent
    {
    }
}
