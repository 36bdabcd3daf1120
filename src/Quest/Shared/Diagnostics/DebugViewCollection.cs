using System.Collections.Generic;
using System.Diagnostics;

namespace Quest.Shared.Diagnostics
{
	/// <summary>
	/// Debugger view of a collection: its items in enumeration order.
	/// </summary>
	public sealed class DebugViewCollection<TColl, TItem> : IDebugViewCollection
		where TColl : IEnumerable<TItem>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly TColl m_collection;

		public DebugViewCollection(TColl collection)
		{
			m_collection = collection;
		}

		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		public DebugItem[] Items
		{
			get
			{
				List<DebugItem> items = new List<DebugItem>();
				foreach (TItem item in m_collection)
					items.Add(new DebugItem(items.Count, item));
				return items.ToArray();
			}
		}
	}
}
