using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace Quest.Shared.Dictionary
{
	/// <summary>
	/// Named dictionary of infos by index, enumerated in the order they were added.
	/// </summary>
	public class InfoDictionaryBase<TIndex, TInfo> : IInfoDictionary<TIndex, TInfo>
		where TIndex : IEquatable<TIndex>, IComparable<TIndex>
		where TInfo : InfoBase<TIndex, TInfo>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly string m_name;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly Dictionary<TIndex, TInfo> m_infos = new Dictionary<TIndex, TInfo>();
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly List<TInfo> m_list = new List<TInfo>();

		public InfoDictionaryBase(string name)
		{
			m_name = name;
		}

		/// <summary>
		/// Info of the index.
		/// </summary>
		/// <exception cref="KeyNotFoundException">No info has the index.</exception>
		public TInfo this[TIndex index]
		{
			get
			{
				TInfo info;
				if (!TryGetValue(index, out info))
					throw new KeyNotFoundException(string.Format("'{0}' has no info with index {1}.", m_name, index));
				return info;
			}
		}

		public int Count
		{
			[DebuggerStepThrough]
			get { return m_list.Count; }
		}

		public bool TryGetValue(TIndex index, out TInfo info)
		{
			return m_infos.TryGetValue(index, out info);
		}

		/// <summary>
		/// Adds the info; an info with the same index must not be there yet.
		/// </summary>
		public void Add(TInfo info)
		{
			if (m_infos.ContainsKey(info.Index))
				throw new ArgumentException(string.Format("'{0}' already has an info with index {1}.", m_name, info.Index), "info");
			m_infos.Add(info.Index, info);
			m_list.Add(info);
		}

		public IEnumerator<TInfo> GetEnumerator()
		{
			return m_list.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
