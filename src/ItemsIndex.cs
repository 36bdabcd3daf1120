using System.Collections.Generic;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces
{
	/// <summary>
	/// Selects the items of one group shown under a template node: the whole group when no type
	/// index is listed, otherwise only the listed types, each with optional nested selections.
	/// </summary>
	public sealed class ItemsIndex
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly short m_group;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly List<int> m_typeIndexes = new List<int>();
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ICollection<ItemsIndex> m_subItemIndexes;

		public ItemsIndex(short group)
		{
			m_group = group;
		}

		public short Group
		{
			[DebuggerStepThrough]
			get { return m_group; }
		}

		/// <summary>
		/// True while no type index is listed, so the whole group is selected.
		/// </summary>
		public bool IsOnlyGroup
		{
			[DebuggerStepThrough]
			get { return m_typeIndexes.Count == 0; }
		}

		public IEnumerable<int> TypeIndexes
		{
			[DebuggerStepThrough]
			get { return m_typeIndexes; }
		}

		public void AddTypeIndex(int typeIndex)
		{
			m_typeIndexes.Add(typeIndex);
		}

		public bool HasSubItemIndexes
		{
			[DebuggerStepThrough]
			get { return m_subItemIndexes != null && m_subItemIndexes.Count != 0; }
		}

		/// <summary>
		/// Nested selections for the sub-items of the listed type; null until set.
		/// </summary>
		public ICollection<ItemsIndex> SubItemIndexes
		{
			[DebuggerStepThrough]
			get { return m_subItemIndexes; }
			[DebuggerStepThrough]
			set { m_subItemIndexes = value; }
		}
	}
}
