using System.Collections.Generic;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Searching
{
	/// <summary>
	/// The type filters offered for a search, in the order added.
	/// </summary>
	public sealed class SearchObjTypeFilterSet
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly List<SearchObjTypeFilter> m_types = new List<SearchObjTypeFilter>();

		public List<SearchObjTypeFilter> Types
		{
			[DebuggerStepThrough]
			get { return m_types; }
		}
	}
}
