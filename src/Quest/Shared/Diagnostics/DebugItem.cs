using System.Diagnostics;

namespace Quest.Shared.Diagnostics
{
	/// <summary>
	/// One item of a collection shown in the debugger, with its position.
	/// </summary>
	[DebuggerDisplay("{Value}", Name = "[{Index}]")]
	public sealed class DebugItem
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly int m_index;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly object m_value;

		public DebugItem(int index, object value)
		{
			m_index = index;
			m_value = value;
		}

		public int Index
		{
			[DebuggerStepThrough]
			get { return m_index; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		public object Value
		{
			[DebuggerStepThrough]
			get { return m_value; }
		}
	}
}
