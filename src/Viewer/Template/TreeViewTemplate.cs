using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Viewer.Template
{
	/// <summary>
	/// Template of a tree view: one <see cref="TemplateItem"/> per object type.
	/// </summary>
	[DebuggerDisplay("Count:{Items.Count}")]
	public sealed class TreeViewTemplate
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Dictionary<int, TemplateItem> m_items;

		public TreeViewTemplate()
		{
			m_items = new Dictionary<int, TemplateItem>();
		}

		public ICollection<TemplateItem> Items
		{
			[DebuggerStepThrough] get { return m_items.Values; }
		}

		/// <summary>
		/// Adds the item of a type; a second item for the same type throws.
		/// </summary>
		public void Add(TemplateItem item)
		{
			if (item == null) throw new ArgumentNullException("item");
			m_items.Add(item.TypeIndex, item);
		}

		public bool TryGetItem(int typeIndex, out TemplateItem item)
		{
			return m_items.TryGetValue(typeIndex, out item);
		}
	}
}
