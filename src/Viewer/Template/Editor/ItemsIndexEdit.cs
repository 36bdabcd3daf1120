/*
 * Holds one editable group and type index pair plus a list of nested child entries. It raises
 * Changed when the group or the index is set, or when anything in the child list changes, so a
 * parent list sees edits at any depth. Both value constructors chain to the parameterless one,
 * which creates the child list and subscribes to it.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Quest.Schema.Common.Interfaces.Tree.Groups;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Shared.Collections.ChangeControl;
using Quest.Shared.Collections;

namespace Quest.Schema.Common.Interfaces.Viewer.Template.Editor
{
	public sealed class ItemsIndexEdit : IChangeable
	{
		/// <summary>
		/// Событие возникающее при изменении
		/// </summary>
		public event EventHandler Changed;

		private void OnChanged()
		{
			EventHandler handler = Changed;
			if (handler != null) handler(this, EventArgs.Empty);
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private short m_group;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int m_index;
		private readonly ChangeControlItemList<ItemsIndexEdit> m_subItemIndexes;

		public ItemsIndexEdit()
		{
			m_subItemIndexes = new ChangeControlItemList<ItemsIndexEdit>();
			// Forwarding the child list's Changed makes edits to nested entries, at any depth,
			// bubble up through this item.
			m_subItemIndexes.Changed += subItemIndexes_Changed;
		}

		/// <summary>
		/// Only the group's Index is kept; the GroupInfo itself is not stored.
		/// </summary>
		public ItemsIndexEdit(GroupInfo group, int index)
			: this(group.Index, index)
		{
		}

		public ItemsIndexEdit(short group, int index)
			: this()
		{
			m_group = group;
			m_index = index;
		}
		
		public short Group
		{
			[DebuggerStepThrough] get { return m_group; }
			[DebuggerStepThrough]
			set
			{
				m_group = value;
				OnChanged();
			}
		}

		[DebuggerDisplay("{Quest.Schema.Common.Interfaces.Tree.Search.SearchLevels<string>.ResolveTypeIndex(Index)}")]
		public int Index
		{
			[DebuggerStepThrough] get { return m_index; }
			[DebuggerStepThrough]
			set
			{
				m_index = value;
				OnChanged();
			}
		}

		public ChangeControlItemList<ItemsIndexEdit> SubItemIndexes
		{
			[DebuggerStepThrough] get { return m_subItemIndexes; }
		}

		public bool HasSubItemIndexes
		{
			// True once the child list has at least one entry; an empty list counts as having
			// none.
			[DebuggerStepThrough] get { return m_subItemIndexes.Count != 0; }
		}

		private void subItemIndexes_Changed(object sender, EventArgs e)
		{
			OnChanged();
		}
	}
}
