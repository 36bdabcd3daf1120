namespace Quest.Shared.Dictionary
{
	/// <summary>
	/// Set of objects by key.
	/// </summary>
	public interface ISet<TKey, TValue>
	{
		bool Contains(TKey key);

		/// <summary>
		/// Object of the key; throws when there is none.
		/// </summary>
		TValue GetObject(TKey key);

		bool TryGetObject(TKey key, out TValue value);
	}
}
