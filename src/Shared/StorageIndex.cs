using System;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Shared
{
	/// <summary>
	/// Position of an item in the storage that keeps it; -1 while it is kept in none.
	/// </summary>
	[Serializable]
	public struct StorageIndex
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int m_index;

		public StorageIndex(int index)
		{
			m_index = index;
		}

		public int Index
		{
			[DebuggerStepThrough] get { return m_index; }
		}
	}
}
