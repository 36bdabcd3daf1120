using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace Quest.Shared.Collections.ChangeControl
{
	/// <summary>
	/// List raising <see cref="Changed"/> when it is edited and when one of its items raises Changed.
	/// </summary>
	public sealed class ChangeControlItemList<T> : IList<T>, IChangeable
		where T : IChangeable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly List<T> m_list;

		public event EventHandler Changed;

		public ChangeControlItemList()
			: this(new List<T>())
		{
		}

		/// <summary>
		/// Wraps the list given; its items are watched from now on.
		/// </summary>
		public ChangeControlItemList(List<T> list)
		{
			m_list = list;
			foreach (T item in m_list)
				Attach(item);
		}

		void OnChanged()
		{
			EventHandler handler = Changed;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		void item_Changed(object sender, EventArgs e)
		{
			OnChanged();
		}

		void Attach(T item)
		{
			if (item != null)
				item.Changed += item_Changed;
		}

		void Detach(T item)
		{
			if (item != null)
				item.Changed -= item_Changed;
		}

		public T this[int index]
		{
			get { return m_list[index]; }
			set
			{
				Detach(m_list[index]);
				m_list[index] = value;
				Attach(value);
				OnChanged();
			}
		}

		public int Count
		{
			[DebuggerStepThrough]
			get { return m_list.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public int IndexOf(T item)
		{
			return m_list.IndexOf(item);
		}

		public bool Contains(T item)
		{
			return m_list.Contains(item);
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			m_list.CopyTo(array, arrayIndex);
		}

		public void Add(T item)
		{
			m_list.Add(item);
			Attach(item);
			OnChanged();
		}

		/// <summary>
		/// Adds the items, raising <see cref="Changed"/> once.
		/// </summary>
		public void AddRange(IEnumerable<T> items)
		{
			int start = m_list.Count;
			m_list.AddRange(items);
			for (int i = start; i < m_list.Count; i++)
				Attach(m_list[i]);
			OnChanged();
		}

		public void Insert(int index, T item)
		{
			m_list.Insert(index, item);
			Attach(item);
			OnChanged();
		}

		public bool Remove(T item)
		{
			if (!m_list.Remove(item))
				return false;
			Detach(item);
			OnChanged();
			return true;
		}

		public void RemoveAt(int index)
		{
			T item = m_list[index];
			m_list.RemoveAt(index);
			Detach(item);
			OnChanged();
		}

		public void Clear()
		{
			foreach (T item in m_list)
				Detach(item);
			m_list.Clear();
			OnChanged();
		}

		public IEnumerator<T> GetEnumerator()
		{
			return m_list.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
