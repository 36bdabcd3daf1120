using System.Collections;
using System.Collections.Generic;

namespace Quest.Shared.Collections
{
	/// <summary>
	/// Empty sequence.
	/// </summary>
	public sealed class NullEnumerable<T> : IEnumerable<T>
	{
		public static readonly IEnumerable<T> Instance = new NullEnumerable<T>();

		NullEnumerable()
		{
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
