using System;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Tree.Search
{
	/// <summary>
	/// Holds the tree level at which a search path begins (see CommonLevels).
	/// </summary>
	[Serializable]
	public abstract class SearchLevelsBase
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte m_beginTreeLevel;

		protected SearchLevelsBase()
		{
		}

		protected SearchLevelsBase(byte beginTreeLevel)
		{
			m_beginTreeLevel = beginTreeLevel;
		}

		public byte BeginTreeLevel
		{
			[DebuggerStepThrough]
			get { return m_beginTreeLevel; }
			[DebuggerStepThrough]
			protected set { m_beginTreeLevel = value; }
		}
	}
}
