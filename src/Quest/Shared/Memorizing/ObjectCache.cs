using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace Quest.Shared.Memorizing
{
	/// <summary>
	/// Values by key, each created by the creation method on its first request and kept.
	/// Enumerating the cache gives its values.
	/// </summary>
	public class ObjectCache<TKey, TValue> : MemorizableObject, IEnumerable<TValue>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly Func<TKey, TValue> m_createMethod;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly Dictionary<TKey, TValue> m_dictionary = new Dictionary<TKey, TValue>();

		public ObjectCache(Func<TKey, TValue> createMethod)
		{
			m_createMethod = createMethod;
		}

		/// <summary>
		/// The dictionary holding the kept values.
		/// </summary>
		public Dictionary<TKey, TValue> RawDictionary
		{
			[DebuggerStepThrough]
			get { return m_dictionary; }
		}

		public Dictionary<TKey, TValue>.ValueCollection Values
		{
			[DebuggerStepThrough]
			get { return m_dictionary.Values; }
		}

		/// <summary>
		/// Returns the value of the key, creating and keeping it when it is missing.
		/// </summary>
		public TValue GetValue(TKey key)
		{
			lock (m_dictionary)
			{
				TValue value;
				if (!m_dictionary.TryGetValue(key, out value))
				{
					value = m_createMethod(key);
					m_dictionary.Add(key, value);
				}
				return value;
			}
		}

		/// <summary>
		/// Returns the kept value of the key, or the default value when there is none; creates nothing.
		/// </summary>
		public TValue TryGetValue(TKey key)
		{
			TValue value;
			TryGetValue(key, out value);
			return value;
		}

		/// <summary>
		/// Gets the kept value of the key; creates nothing.
		/// </summary>
		public bool TryGetValue(TKey key, out TValue value)
		{
			lock (m_dictionary)
				return m_dictionary.TryGetValue(key, out value);
		}

		public bool ContainsKey(TKey key)
		{
			lock (m_dictionary)
				return m_dictionary.ContainsKey(key);
		}

		/// <summary>
		/// Keeps the value for the key; the key must not be kept yet.
		/// </summary>
		public void Add(TKey key, TValue value)
		{
			lock (m_dictionary)
				m_dictionary.Add(key, value);
		}

		public override void Clear()
		{
			lock (m_dictionary)
				m_dictionary.Clear();
		}

		public IEnumerator<TValue> GetEnumerator()
		{
			return m_dictionary.Values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
