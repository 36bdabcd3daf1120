using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Declarations;

namespace Quest.Schema.Common.Interfaces.Searching
{
	/// <summary>
	/// How objects of one searched type are found: the tree level they are searched at and their
	/// settings.
	/// </summary>
	public abstract class SearchObjTypeInfo
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly SearchObjType m_type;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly byte m_targetTreeLevel;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly SearchObjTypeInfoConfig m_config;

		protected SearchObjTypeInfo(SearchObjType type, byte targetTreeLevel, SearchObjTypeInfoConfig config)
		{
			m_type = type;
			m_targetTreeLevel = targetTreeLevel;
			m_config = config;
		}

		public SearchObjType Type
		{
			[DebuggerStepThrough]
			get { return m_type; }
		}

		public byte TargetTreeLevel
		{
			[DebuggerStepThrough]
			get { return m_targetTreeLevel; }
		}

		public SearchObjTypeInfoConfig Config
		{
			[DebuggerStepThrough]
			get { return m_config; }
		}
	}

	/// <summary>
	/// Searched type whose objects exist only where the condition holds for the divisor.
	/// </summary>
	public sealed class SearchObjTypeInfo<TDvsr> : SearchObjTypeInfo
		where TDvsr : Divisor
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Condition<TDvsr> m_condition;

		public SearchObjTypeInfo(SearchObjType type, byte targetTreeLevel, SearchObjTypeInfoConfig config, Condition<TDvsr> condition)
			: base(type, targetTreeLevel, config)
		{
			m_condition = condition;
		}

		public Condition<TDvsr> Condition
		{
			[DebuggerStepThrough]
			get { return m_condition; }
		}
	}
}
