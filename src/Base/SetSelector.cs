/*
 * Dictionary from index to set. Entries are added only through the explicitly implemented
 * ISetSelectorSetter.Add. GetSet throws ApplicationException for a missing index, while TryGetSet
 * returns false.
 */
using System;
using System.Collections.Generic;

namespace Quest.Schema.Common.Interfaces.Base
{
	public sealed class SetSelector<TIndex, TSet> : ISetSelectorSetter<TIndex, TSet>
	{
		readonly Dictionary<TIndex, TSet> m_dict;

		public SetSelector(int capacity)
		{
			m_dict = new Dictionary<TIndex, TSet>(capacity);
		}

		public TSet GetSet(TIndex index)
		{
			TSet set;
			if (!m_dict.TryGetValue(index, out set))
			{
				throw new ApplicationException("Can't found set for selected index");
			}
			return set;
		}

		public bool TryGetSet(TIndex index, out TSet set)
		{
			return m_dict.TryGetValue(index, out set);
		}

		void ISetSelectorSetter<TIndex, TSet>.Add(TIndex index, TSet set)
		{
			// Dictionary.Add throws on a duplicate index, so each index can be registered once.
			m_dict.Add(index, set);
		}
	}
}
