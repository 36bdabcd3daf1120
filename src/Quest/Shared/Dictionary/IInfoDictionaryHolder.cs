namespace Quest.Shared.Dictionary
{
	/// <summary>
	/// Owner of an info dictionary.
	/// </summary>
	public interface IInfoDictionaryHolder<TIndex, TInfo>
	{
		IInfoDictionary<TIndex, TInfo> Dictionary { get; }
	}
}
