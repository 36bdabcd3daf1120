using System;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer.Template;

namespace Quest.Schema.Common.Interfaces.Viewer
{
    /// <summary>
    /// Node of a tree view: the path of its object and the template item or folder it is shown
    /// by.
    /// </summary>
    [DebuggerDisplay("{Levels} Flags:{Flags}")]
    public sealed class TreeViewNode<TIndex> where TIndex : IEquatable<TIndex>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly SearchLevels<TIndex> m_levels;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TemplateItemBase m_template;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TreeViewNodeFlags m_flags;

        public TreeViewNode(SearchLevels<TIndex> levels, TemplateItemBase template, TreeViewNodeFlags flags)
        {
            m_levels = levels;
            m_template = template;
            m_flags = flags;
        }

        /// <summary> Путь к объекту узла </summary>
        public SearchLevels<TIndex> Levels
        {
            [DebuggerStepThrough] get { return m_levels; }
        }

        /// <summary> Template item or folder the node is shown by. </summary>
        public TemplateItemBase Template
        {
            [DebuggerStepThrough] get { return m_template; }
        }

        public TreeViewNodeFlags Flags
        {
            [DebuggerStepThrough] get { return m_flags; }
        }

        public bool HasChildren
        {
            [DebuggerStepThrough] get { return (m_flags & TreeViewNodeFlags.HasChildren) != 0; }
        }

        public bool IsFake
        {
            [DebuggerStepThrough] get { return (m_flags & TreeViewNodeFlags.IsFake) != 0; }
        }
    }
}
