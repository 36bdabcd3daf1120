using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Searching
{
	/// <summary>
	/// Entry of a search type filter: whether the type is offered and whether it is selected.
	/// </summary>
	public sealed class SearchObjTypeFilter
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly SearchObjType m_type;

		public SearchObjTypeFilter(SearchObjType type)
		{
			m_type = type;
		}

		public SearchObjType Type
		{
			[DebuggerStepThrough]
			get { return m_type; }
		}

		public bool Visible { get; set; }

		public bool Checked { get; set; }
	}
}
