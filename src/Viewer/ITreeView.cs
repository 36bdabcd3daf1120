/*
 * Sets out the tree view contract for nodes keyed by an equatable TIndex. A template goes in
 * through Initialize and is read back through Template, and nodes are fetched by level or by
 * search levels.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer.Template;

namespace Quest.Schema.Common.Interfaces.Viewer
{
    public interface ITreeView<TIndex> : IView<TIndex> where TIndex : IEquatable<TIndex>
    {
        TreeViewTemplate Template { get; }

        void Initialize(TreeViewTemplate template);

        IEnumerable<TreeViewNode<TIndex>> GetItems(TreeViewNode<TIndex> node, Boolean recurseFolders);

        IEnumerable<TreeViewNode<TIndex>> GetItems(TreeViewNode<TIndex> node, ItemsIndex itemsIndex);

        Boolean ShowEmptyFolders { get; set; }

        Boolean IsInitialized { get; }

        /// <summary>
        /// The level is a Byte, so only levels 0 through 255 can be addressed.
        /// </summary>
        TreeViewNode<TIndex> GetNode(Byte treeLevel);

        TreeViewNode<TIndex> GetNode(SearchLevels<TIndex> levels);

        IEnumerable<Int32> GetTypeIndexes(TreeViewNode<TIndex> node, Boolean recurseFolders);

        Boolean TryGetNode(SearchLevels<TIndex> levels, out TreeViewNode<TIndex> node);
    }

    /// <summary>
    /// The values are distinct bits, so they combine: HasChildren | IsFake is 3, and None means
    /// neither bit is set.
    /// </summary>
    [Flags]
    public enum TreeViewNodeFlags : byte
    {
        None = 0,
        HasChildren = 1,
        IsFake = 2,
    }
}
