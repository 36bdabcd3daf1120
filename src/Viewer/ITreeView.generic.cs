/*
 * Joins the node-content and overview-content views, which both extend ITreeView<TIndex>, and adds
 * cloning and a content argument.
 */
using System;

using Quest.Schema.Common.Interfaces.Tree.NodeContent;
using Quest.Schema.Common.Interfaces.Viewer.Template;

namespace Quest.Schema.Common.Interfaces.Viewer
{
    /// <summary>
    /// Both content parameters are covariant, so a view that yields a derived content type can
    /// stand where a base-type view is expected.
    /// </summary>
    public interface ITreeView<TIndex, out TNodeContent, out TNodeOverviewContent> :
        IViewWithNodeContent<TIndex, TNodeContent>,
        IViewWithNodeOverviewContent<TIndex, TNodeOverviewContent>
        where TIndex : IEquatable<TIndex>
    {
        Object ContentArgument { get; set; }

        ITreeView<TIndex, TNodeContent, TNodeOverviewContent> Clone();
    }

    public enum ModelViewerType
    {
        None = 0,

        SingleModel = 1,

        SinglePairModel = 2,

        MultiPairModel = 3,
    }
}
