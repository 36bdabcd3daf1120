using System;
using System.Collections;
using System.Collections.Generic;

namespace Quest.Shared.Collections
{
	/// <summary>
	/// Read-only empty list.
	/// </summary>
	public sealed class NullList<T> : IList<T>
	{
		public static readonly IList<T> Instance = new NullList<T>();

		NullList()
		{
		}

		public T this[int index]
		{
			get { throw new ArgumentOutOfRangeException("index"); }
			set { throw new NotSupportedException("The list is read-only."); }
		}

		public int Count
		{
			get { return 0; }
		}

		public bool IsReadOnly
		{
			get { return true; }
		}

		public int IndexOf(T item)
		{
			return -1;
		}

		public bool Contains(T item)
		{
			return false;
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
		}

		public void Add(T item)
		{
			throw new NotSupportedException("The list is read-only.");
		}

		public void Insert(int index, T item)
		{
			throw new NotSupportedException("The list is read-only.");
		}

		public bool Remove(T item)
		{
			throw new NotSupportedException("The list is read-only.");
		}

		public void RemoveAt(int index)
		{
			throw new NotSupportedException("The list is read-only.");
		}

		public void Clear()
		{
			throw new NotSupportedException("The list is read-only.");
		}

		public IEnumerator<T> GetEnumerator()
		{
			yield break;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
