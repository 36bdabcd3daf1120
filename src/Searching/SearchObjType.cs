using System;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Searching
{
	/// <summary>
	/// Type of a searched object together with the type of its parent (0 at the top level).
	/// Compared by value.
	/// </summary>
	public sealed class SearchObjType : IEquatable<SearchObjType>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int m_type;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int m_parentType;

		public SearchObjType(int type, int parentType)
		{
			m_type = type;
			m_parentType = parentType;
		}

		public int Type
		{
			[DebuggerStepThrough]
			get { return m_type; }
		}

		public int ParentType
		{
			[DebuggerStepThrough]
			get { return m_parentType; }
		}

		public bool Equals(SearchObjType other)
		{
			return other != null && other.m_type == m_type && other.m_parentType == m_parentType;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as SearchObjType);
		}

		public override int GetHashCode()
		{
			return (m_type * 397) ^ m_parentType;
		}
	}
}
