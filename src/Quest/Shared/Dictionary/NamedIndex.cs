/*
 * Pairs an index of any type with a display name, both fixed at construction and exposed
 * read-only.
 */
using System.Diagnostics;

namespace Quest.Shared.Dictionary
{
	/// <summary>
	/// An index with a name; <see cref="ToString"/> gives the name.
	/// </summary>
	public class NamedIndex<TIndex>
	{
		/// <summary>
		/// Hidden from the debugger's field list; the Index and Name properties show the same
		/// values.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly TIndex m_index;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly string m_name;

		public NamedIndex(TIndex index, string name)
		{
			m_index = index;
			m_name = name;
		}

		public TIndex Index
		{
			[DebuggerStepThrough]
			get { return m_index; }
		}

		public string Name
		{
			[DebuggerStepThrough]
			get { return m_name; }
		}

		public override string ToString()
		{
			return m_name;
		}
	}
}
