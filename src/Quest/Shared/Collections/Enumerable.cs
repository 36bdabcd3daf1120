using System.Collections;
using System.Collections.Generic;

namespace Quest.Shared.Collections
{
	/// <summary>
	/// Helpers over sequences.
	/// </summary>
	public static class Enumerable
	{
		/// <summary>
		/// The sequence seen as a sequence of a base type.
		/// </summary>
		public static IEnumerable<TTo> Convert<TFrom, TTo>(this IEnumerable<TFrom> source)
			where TFrom : TTo
		{
			foreach (TFrom item in source)
				yield return item;
		}

		/// <summary>
		/// The enumerator seen as an enumerator of a base type.
		/// </summary>
		public static IEnumerator<TTo> Convert<TFrom, TTo>(this IEnumerator<TFrom> source)
			where TFrom : TTo
		{
			return new ConvertEnumerator<TFrom, TTo>(source);
		}

		/// <summary>
		/// Whether the sequence has no item.
		/// </summary>
		public static bool IsEmpty<T>(IEnumerable<T> source)
		{
			ICollection<T> collection = source as ICollection<T>;
			if (collection != null)
				return collection.Count == 0;
			using (IEnumerator<T> enumerator = source.GetEnumerator())
				return !enumerator.MoveNext();
		}

		sealed class ConvertEnumerator<TFrom, TTo> : IEnumerator<TTo>
			where TFrom : TTo
		{
			readonly IEnumerator<TFrom> m_source;

			public ConvertEnumerator(IEnumerator<TFrom> source)
			{
				m_source = source;
			}

			public TTo Current
			{
				get { return m_source.Current; }
			}

			object IEnumerator.Current
			{
				get { return m_source.Current; }
			}

			public bool MoveNext()
			{
				return m_source.MoveNext();
			}

			public void Reset()
			{
				m_source.Reset();
			}

			public void Dispose()
			{
				m_source.Dispose();
			}
		}
	}
}
