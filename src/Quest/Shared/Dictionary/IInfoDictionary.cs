using System.Collections.Generic;

namespace Quest.Shared.Dictionary
{
	/// <summary>
	/// Read access to infos by index.
	/// </summary>
	public interface IInfoDictionary<TIndex, TInfo> : IEnumerable<TInfo>
	{
		/// <summary>
		/// Info of the index; throws when there is none.
		/// </summary>
		TInfo this[TIndex index] { get; }

		int Count { get; }
	}
}
