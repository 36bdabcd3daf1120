using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Viewer.Template
{
    /// <summary>
    /// Part of a tree view template: its folders, the item types shown in it, the extra loads
    /// chosen for it and its own sorting (null when it has none).
    /// </summary>
    public abstract class TemplateItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly List<TemplateFolder> m_folders;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ReadOnlyCollection<TemplateFolder> m_readOnlyFolders;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IList<ItemsIndex> m_itemsIndexes;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IList<int> m_customLoads;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SortDescription m_sorting;

        protected TemplateItemBase()
        {
            m_folders = new List<TemplateFolder>();
            m_readOnlyFolders = m_folders.AsReadOnly();
            m_itemsIndexes = new List<ItemsIndex>();
            m_customLoads = new List<int>();
        }

        /// <summary>
        /// Folders in the order they were added; add them through <see cref="AddFolder"/>.
        /// </summary>
        public IList<TemplateFolder> Folders
        {
            [DebuggerStepThrough] get { return m_readOnlyFolders; }
        }

        /// <summary>
        /// Groups and types of the items shown.
        /// </summary>
        public IList<ItemsIndex> ItemsIndexes
        {
            [DebuggerStepThrough] get { return m_itemsIndexes; }
            set
            {
                m_itemsIndexes = value;
            }
        }

        /// <summary>
        /// Indexes of the extra loads chosen.
        /// </summary>
        public IList<int> CustomLoads
        {
            [DebuggerStepThrough] get { return m_customLoads; }
            set
            {
                m_customLoads = value;
            }
        }

        public bool HasSorting
        {
            [DebuggerStepThrough] get { return m_sorting != null; }
        }

        /// <summary>
        /// Own sorting; null keeps the default order.
        /// </summary>
        public SortDescription Sorting
        {
            [DebuggerStepThrough] get { return m_sorting; }
            [DebuggerStepThrough] set { m_sorting = value; }
        }

        /// <summary>
        /// Adds a new empty folder at the end.
        /// </summary>
        public TemplateFolder AddFolder(string name)
        {
            TemplateFolder folder = new TemplateFolder(name);
            m_folders.Add(folder);
            return folder;
        }
    }
}
