using System;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.Viewer;

namespace Quest.Schema.Common.Interfaces.Model.Pair
{
	/// <summary>
	/// Content of a node of a pair model tree: the compare status and the type of its object.
	/// </summary>
	[Serializable]
	public class PairModelTreeViewNodeContent : ViewNodeContent
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly CompareStatuses m_status;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int m_typeIndex;

		public PairModelTreeViewNodeContent(CompareStatuses status, int typeIndex)
		{
			m_status = status;
			m_typeIndex = typeIndex;
		}

		/// <summary> Статус сравнения объекта </summary>
		public CompareStatuses Status
		{
			[DebuggerStepThrough] get { return m_status; }
		}

		/// <summary> Тип объекта </summary>
		public int TypeIndex
		{
			[DebuggerStepThrough] get { return m_typeIndex; }
		}
	}
}
