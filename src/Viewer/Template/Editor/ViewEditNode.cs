/*
 * Describes what a view edit type supports. Each ViewSupportedGroup pairs a group with every type
 * index allowed in it, and ViewSupportedLoad names a loadable kind by byte index.
 * ViewSupportedGroupList keys the groups by their short Index for lookup.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Tree.Groups;
using Quest.Shared.Dictionary;
using Quest.Shared.Collections;

namespace Quest.Schema.Common.Interfaces.Viewer.Template.Editor
{
	// Группа поддрживаемых типов (например Свойства)
	public sealed class ViewSupportedGroup
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly GroupInfo m_group;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IList<int> m_allSupportedIndexes;

		public ViewSupportedGroup(GroupInfo group, IList<int> allSupportedIndexes)
		{
			// The index list is required; the group is stored as given, without a check.
			if (allSupportedIndexes == null) throw new ArgumentNullException("allSupportedIndexes");
			
			m_group = group;
			m_allSupportedIndexes = allSupportedIndexes;
		}

		public GroupInfo Group
		{
			[DebuggerStepThrough] get { return m_group; }
		}

		/// <summary>
		/// Все доступные индексы. Собранные для всех подтипов
		/// </summary>
		public IList<int> AllSupportedIndexes
		{
			[DebuggerStepThrough] get { return m_allSupportedIndexes; }
		}
	}

	// Группа загружаемых типов (например SupportedLoad)
	public sealed class ViewSupportedLoad : NamedIndex<byte>
	{
		public ViewSupportedLoad(byte index, string name)
			: base(index, name)
		{
		}
	}

	/// <summary>
	/// Поддерживаемые группы представления
	/// </summary>
	public sealed class ViewSupportedGroupList : IEnumerable<ViewSupportedGroup>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Dictionary<short, ViewSupportedGroup> m_groups;
		private GroupInfo m_defaultGroup;

		public ViewSupportedGroupList()
			: this(0)
		{
		}

		public ViewSupportedGroupList(int capacity)
		{
			m_groups = new Dictionary<short, ViewSupportedGroup>(capacity);
		}

		public void Add(ViewSupportedGroup viewGroup)
		{
			// The first group added becomes DefaultGroup; later adds do not change it.
			if (m_groups.Count == 0)
				m_defaultGroup = viewGroup.Group;
			// Dictionary.Add throws ArgumentException on a second group with the same Index, so
			// each group index appears once.
			m_groups.Add(viewGroup.Group.Index, viewGroup);
		}

		public bool TryGetValue(short groupIndex, out ViewSupportedGroup viewGroup)
		{
			return m_groups.TryGetValue(groupIndex, out viewGroup);
		}

		public ICollection<short> Groups
		{
			// The key collection is a live view of the dictionary, so groups added later show up
			// in it.
			[DebuggerStepThrough] get { return m_groups.Keys; }
		}

		public int Count
		{
			[DebuggerStepThrough] get { return m_groups.Count; }
		}

		public GroupInfo DefaultGroup
		{
			[DebuggerStepThrough] get { return m_defaultGroup; }
		}

		public IEnumerator<ViewSupportedGroup> GetEnumerator()
		{
			// Enumeration follows the dictionary's order, which is not guaranteed to match the
			// order of Add calls.
			return m_groups.Values.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
