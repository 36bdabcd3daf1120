/*
 * IView is the empty base, and ITreeView<TIndex> builds on it. The two interfaces here extend that
 * tree view, one with per-node content and one with per-node overview content.
 */
using System;
using System.Windows;
using Quest.Schema.Common.Interfaces.Core;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer.Template;

namespace Quest.Schema.Common.Interfaces.Viewer
{
    /// <summary>
    /// Base of the model views whose nodes are keyed by TIndex.
    /// </summary>
    public interface IView<TIndex> where TIndex : IEquatable<TIndex>
    {
    }

    public interface IViewWithNodeContent<TIndex, out TViewNodeContent> : ITreeView<TIndex>
        where TIndex : IEquatable<TIndex>
    {
        /// <summary>
        /// The parent is passed alongside the node, so the content can depend on where the node
        /// sits.
        /// </summary>
        TViewNodeContent GetContent(TreeViewNode<TIndex> node, TreeViewNode<TIndex> parent);
    }

    public interface IViewWithNodeOverviewContent<TIndex, out TNodeOverviewContent> : ITreeView<TIndex>
        where TIndex : IEquatable<TIndex>
    {
        TNodeOverviewContent GetOverviewContent(TreeViewNode<TIndex> node);
    }
}
