using System.Collections.Generic;

namespace Quest.Shared.Collections
{
	/// <summary>
	/// Comparer helpers.
	/// </summary>
	public static class Comparers
	{
		/// <summary>
		/// Comparer ordering the other way round than <paramref name="comparer"/>.
		/// </summary>
		public static IComparer<T> GetBackwardComparer<T>(IComparer<T> comparer)
		{
			return new BackwardComparer<T>(comparer);
		}

		sealed class BackwardComparer<T> : IComparer<T>
		{
			readonly IComparer<T> m_comparer;

			public BackwardComparer(IComparer<T> comparer)
			{
				m_comparer = comparer;
			}

			public int Compare(T x, T y)
			{
				return m_comparer.Compare(y, x);
			}
		}
	}
}
