using System;
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Viewer.Template.Editor;
using Quest.Shared.Dictionary;

namespace Quest.Schema.Common.Interfaces.Viewer.Template.Filters
{
	/// <summary>
	/// A filter of a tree view, kept in a <see cref="TreeViewFilterInfoDictionary"/> by its index.
	/// </summary>
	public abstract class TreeViewFilterInfo : InfoBase<byte, TreeViewFilterInfo>
	{
		protected TreeViewFilterInfo(byte index, TreeViewFilterInfoDictionary dictionary, string name)
			: base(index, dictionary, name)
		{
		}
	}

	/// <summary>
	/// A filter of a tree view whose selectable values are of type T.
	/// </summary>
	public sealed class TreeViewFilterInfo<T> : TreeViewFilterInfo
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Func<IViewEditTreeSet, List<T>> m_getItems;

		/// <param name="index">Index of the filter in the dictionary</param>
		/// <param name="dictionary">Dictionary the filter adds itself to</param>
		/// <param name="name">Name of the filter</param>
		/// <param name="getItems">Builds the selectable values for a tree set</param>
		public TreeViewFilterInfo(byte index, TreeViewFilterInfoDictionary dictionary, string name, Func<IViewEditTreeSet, List<T>> getItems)
			: base(index, dictionary, name)
		{
			m_getItems = getItems;
		}

		/// <summary>
		/// Selectable values of the filter for the tree set.
		/// </summary>
		public List<T> GetItems(IViewEditTreeSet set)
		{
			return m_getItems(set);
		}
	}
}
