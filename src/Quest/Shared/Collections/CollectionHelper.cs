using System.Collections.Generic;

namespace Quest.Shared.Collections
{
	/// <summary>
	/// Collection helpers.
	/// </summary>
	public static class CollectionHelper
	{
		/// <summary>
		/// Whether both arrays are null, or hold equal items in the same order.
		/// </summary>
		public static bool EqualsByItems<T>(T[] left, T[] right)
		{
			if (ReferenceEquals(left, right))
				return true;
			if (left == null || right == null || left.Length != right.Length)
				return false;
			EqualityComparer<T> comparer = EqualityComparer<T>.Default;
			for (int i = 0; i < left.Length; i++)
			{
				if (!comparer.Equals(left[i], right[i]))
					return false;
			}
			return true;
		}
	}
}
